// Scene "Dadbook": the feed of posts, the news, events and games pages with their buttons, the trending box.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the Dadbook scene around a DadBookController. The controller gets three page objects,
	/// a Content transform inside the news page, and a Post prefab. That prefab has Name and
	/// Location labels in a top bar, a BodyText label in a panel and a linked picture. Only the
	/// news page starts active. Three menu buttons each pass their section name to
	/// NavigateToNewSection, and a TrendingBox gets three headline labels with starting text.
	/// </summary>
	public static class Dadbook
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var feed = Kit.Obj("Dadbook", canvas).AddComponent<DadBookController>();
			feed.newsPage = Kit.Obj("NewsPage", canvas, typeof(RectTransform));
			feed.eventPage = Kit.Obj("EventsPage", canvas, typeof(RectTransform));
			feed.gamePage = Kit.Obj("GamesPage", canvas, typeof(RectTransform));
			feed.eventPage.SetActive(false);
			feed.gamePage.SetActive(false);
			// Content is a child of the news page, so anything put under it is hidden along with
			// that page.
			feed.newsPageContent = Kit.Obj("Content", feed.newsPage.transform, typeof(RectTransform)).transform;
			feed.dadbookPost = Engine.Prefab("Post", p =>
			{
				p.AddComponent<RectTransform>();
				var bar = Kit.Obj("TopPostBar", p.transform, typeof(RectTransform)).transform;
				Kit.Label(bar, "Name", "");
				Kit.Label(bar, "Location", "");
				Kit.Label(Kit.Obj("Panel", p.transform, typeof(RectTransform)).transform, "BodyText", "");
				Kit.Add<Image>("PostPicture", p.transform).gameObject.AddComponent<DadBookLink>();
				p.AddComponent<DadBookPost>();
			}).GetComponent<DadBookPost>();
			var menu = Kit.Obj("Menu", canvas, typeof(RectTransform)).transform;
			foreach (var s in new[] { "news", "events", "games" })
				Kit.Button(menu, s, s, () => feed.NavigateToNewSection(s));
			var trending = Kit.Obj("Trending", canvas, typeof(RectTransform)).AddComponent<TrendingBox>();
			trending.headline1 = Kit.Label(trending.transform, "Headline1", "Burgers");
			trending.headline2 = Kit.Label(trending.transform, "Headline2", "Puns");
			trending.headline3 = Kit.Label(trending.transform, "Headline3", "Golfing");
		}
	}
}
