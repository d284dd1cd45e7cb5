/*
 * Runs the Dadbook and CraigText scenes through Harness. It checks the news feed, built from a
 * test.xml file plus five more posts, as well as section switching, the timed change of trending
 * headlines, and the chat box that slides in, types a line, shows the reply and slides out. The
 * last test starts the player from the temp folder to show that the feed still loads when the
 * working directory is not the project.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class DadbookTests
	{
		static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

		[Fact]
		public void FeedListsTheFilePostsThenTheFixedOnesAndSectionsSwitch()
		{
			Harness.Start("Dadbook");
			var posts = GameObject.Find("Canvas/NewsPage/Content").GetComponentsInChildren<DadBookPost>(true);
			// Single requires exactly one test.xml anywhere under Assets. Each post element gives
			// the by, location and image attributes, and its text is the post body.
			var file = XDocument.Load(Directory.GetFiles("Assets", "test.xml", SearchOption.AllDirectories).Single()).Root.Elements("post").ToList();
			// The file's posts come first, in file order, followed by five more posts.
			Assert.Equal(file.Count + 5, posts.Length);
			for (int i = 0; i < file.Count; i++)
			{
				Assert.Equal((string)file[i].Attribute("by"), posts[i].postName.text);
				Assert.Equal((string)file[i].Attribute("location"), posts[i].postLocation.text);
				Assert.Equal(file[i].Value, posts[i].postText.text);
				// A missing image attribute counts as empty, and then the picture object must be
				// inactive.
				string image = (string)file[i].Attribute("image") ?? "";
				Assert.Equal(image != "", posts[i].postImage.gameObject.activeSelf);
				if (image != "") Assert.Equal(image, posts[i].postImage.sprite.name);
			}
			Assert.Equal("Please send help", posts.Last().postText.text);

			Harness.Run("click Canvas/Menu/events");
			Assert.NotNull(GameObject.Find("Canvas/EventsPage"));
			Assert.Null(GameObject.Find("Canvas/NewsPage"));
			// Asking for "shop" directly leaves the events page showing, so that name does not
			// switch sections.
			Object.FindObjectOfType<DadBookController>().NavigateToNewSection("shop");
			Assert.NotNull(GameObject.Find("Canvas/EventsPage"));
			Harness.Run("click Canvas/Menu/games", "click Canvas/Menu/news");
			Assert.NotNull(GameObject.Find("Canvas/NewsPage"));
			Assert.Null(GameObject.Find("Canvas/GamesPage"));

			string Headlines() { return Text("Canvas/Trending/Headline1") + Text("Canvas/Trending/Headline2") + Text("Canvas/Trending/Headline3"); }
			var before = Headlines();
			// The headlines hold for 1.5 s but have changed after a further 12 s, 13.5 s in all.
			Harness.Run("wait 1.5");
			Assert.Equal(before, Headlines());
			Harness.Run("wait 12");
			Assert.NotEqual(before, Headlines());
		}

		[Fact]
		public void ChatSlidesInTypesTheWholeLineGetsTheReplySlidesOutAndTheStoryGoesOn()
		{
			Harness.Start("CraigText");
			var chat = Object.FindObjectOfType<DadbookChat>();
			Assert.Equal("Text Craig about the cookout?", Text("Canvas/Title"));
			Harness.Run("click SayDialog");
			string typed = "";
			float furthest = -2000;
			// The loop runs at most 600 frames, until the title shows the story's next line. typed
			// keeps the longest text seen, so it holds the full line even though ChatText ends
			// empty. furthest keeps the largest x the box reached.
			for (int f = 0; f < 600 && Text("Canvas/Title") != "See you at the creek."; f++)
			{
				Player.Frames(1);
				if (chat.ChatText.text.Length > typed.Length) typed = chat.ChatText.text;
				furthest = Mathf.Max(furthest, chat.transform.localPosition.x);
			}
			Assert.Equal("Hey Craig, still on for the cookout?", typed);
			// Precision 1 compares the values rounded to one decimal place.
			Assert.Equal(-516, furthest, 1);
			Assert.Equal(new Vector3(-1400, 122), chat.transform.localPosition);
			Assert.Equal(new[] { "Hey Craig, still on for the cookout?", "You bet! Bring buns." }, chat.Content.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
			Assert.Equal("Craig", chat.DadName.text);
			Assert.Equal("", chat.ChatText.text);
			Assert.Equal("See you at the creek.", Text("SayDialog/StoryText"));

			bool done = false;
			// The chat is already out, so SLIDE_OUT calls back at once, with no frames run.
			chat.SendChat("You", "SLIDE_OUT", () => done = true);
			Assert.True(done);

			Harness.Run("click SayDialog", "click MenuDialog/Option0", "click MenuDialog/Option0", "click SayDialog", "wait 10");
			Assert.Equal("Hey Mat, still on for the cookout?", chat.Content.GetChild(2).GetComponentInChildren<Text>().text);
		}

		[Fact]
		public void FeedLoadsWhenThePlayerRunsOutsideTheProjectFolderAndHidesAMissingPicture()
		{
			// Runs Harness's static constructor now, while the current directory is still the
			// project, so nothing it sets up is resolved against the temp folder.
			RuntimeHelpers.RunClassConstructor(typeof(Harness).TypeHandle);
			string project = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(Path.GetTempPath());
			try { Harness.Start("Dadbook"); }
			finally { Directory.SetCurrentDirectory(project); }
			var posts = GameObject.Find("Canvas/NewsPage/Content").GetComponentsInChildren<DadBookPost>(true);
			// This run shows nine posts. The third one's picture cannot be found, so its image
			// object is hidden.
			Assert.Equal(9, posts.Length);
			Assert.Equal("Gone fishing.", posts[2].postText.text);
			Assert.False(posts[2].postImage.gameObject.activeSelf);
		}
	}
}
