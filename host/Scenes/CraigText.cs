// Scene "CraigText": a Dadbook chat with Craig; the flowchart's Say lines fill the question title and
// its InvokeChat commands drive the chat window.
using Fungus;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds a chat scene: a question title, a chat window with message prefabs and named blank
	/// sounds, and a flowchart whose START block says a line, drives the chat through four
	/// InvokeChat commands, says another line, then offers a menu leading to the Mat block, which
	/// changes Dad and leads back.
	/// </summary>
	public static class CraigText
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			// titleText is private, so it is set by reflection; the label sits on the canvas, not
			// under QuestionTitle.
			Kit.Set(Kit.Obj("QuestionTitle", canvas).AddComponent<DadbookQuestionTitle>(), "titleText", Kit.Label(canvas, "Title", ""));
			var chat = Kit.Add<DadbookChat>("Chat", canvas);
			chat.transform.localPosition = new Vector3(-1400, 122);
			chat.YourChat = Engine.Prefab("YourChat", g => Kit.Label(g.transform, "Text", ""));
			chat.TheirChat = Engine.Prefab("TheirChat", g => Kit.Label(g.transform, "Text", ""));
			chat.DadName = Kit.Label(chat.transform, "DadName", "");
			chat.Content = Kit.Obj("Content", chat.transform, typeof(RectTransform)).transform;
			chat.ChatText = Kit.Add<InputField>("ChatText", chat.transform);
			chat.ChatText.textComponent = Kit.Label(chat.ChatText.transform, "Text", "");
			chat.typeSFX = new AudioClip { name = "type" };
			chat.sentSFX = new AudioClip { name = "sent" };
			chat.getSFX = new AudioClip { name = "get" };

			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			flowchart.SetStringVariable("Dad", "Craig");
			var craig = Kit.Obj("Craig").AddComponent<Character>();
			craig.NameText = "Craig";
			var start = Kit.NewBlock(flowchart, "START");
			Kit.Say(start, craig, "Text Craig about the cookout?");
			// Each entry is speaker|text; an entry without '|' would throw at index 1, and any
			// text after a second '|' is dropped.
			foreach (var line in new[] { "You|SLIDE_IN", "You|Hey {$Dad}, still on for the cookout?", "Craig|You bet! Bring buns.", "You|SLIDE_OUT" })
			{
				var c = start.Add<InvokeChat>();
				c.SetChat(line.Split('|')[0], line.Split('|')[1]);
				c.chatWindow = chat;
			}
			Kit.Say(start, craig, "See you at the creek.");
			// Texting Mat too runs the chat again with the Dad variable changed.
			var mat = Kit.NewBlock(flowchart, "Mat");
			var again = start.Add<Menu>(); again.text = "Text Mat too."; again.targetBlock = mat;
			var set = mat.Add<SetVariable>(); set.variable = flowchart.GetVariable("Dad"); set.value = "Mat";
			// START ends with the Mat menu again, so the two blocks can cycle.
			var send = mat.Add<Menu>(); send.text = "Send it."; send.targetBlock = start;
			Kit.Obj("SceneController").AddComponent<SceneController>().flowchart = flowchart;
			Kit.OpenAtStart();
		}
	}
}
