// Scene "Gargoyle": Damien's broken gargoyle, its three pieces (fitted base, body, head in that
// order) on a shelf at y 3 (world units, the camera sees 17.8 x 10 around the origin). Fitting all
// before the minute runs out swipes back to his date at block Compliment, else at Tease.
using UnityEngine;

namespace Host.Scenes
{
	public static class Gargoyle
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var garg = Kit.Obj("GargManager").AddComponent<GargManager>();
			garg.camera = Camera.main;
			garg.camera.transform.position = new Vector3(0, 0, -10);
			garg.timer = -4;
			garg.End = 60;
			garg.bannerText = Kit.Match(canvas, "Banner");
			garg.timeText = Kit.Match(canvas, "Time");
			garg.TryPieceFailSFX = Kit.Sound("TryFail");
			garg.TryPieceWinSFX = Kit.Sound("TryWin");
			garg.WinSFX = Kit.Sound("Win");
			garg.EndSFX = Kit.Sound("End");
			garg.WooshSFX = Kit.Sound("Woosh");
			garg.CursorParent = Kit.Obj("Cursor");
			garg.RotSprite = Kit.Obj("Rot", garg.CursorParent.transform);
			garg.PointerSprite = Kit.Obj("Pointer", garg.CursorParent.transform);
			garg.GrabSprite = Kit.Obj("Grab", garg.CursorParent.transform);
			garg.CursorTex = new Texture2D(32, 32);
			garg.VictoryScene = garg.FailScene = "DamienDate2";
			garg.VictoryBlock = "Compliment";
			garg.FailBlock = "Tease";

			var pieces = new GargPiece[3];
			var names = new[] { "Base", "Body", "Head" };
			var x = new[] { 6f, -6f, 3f };
			for (int i = 0; i < 3; i++)
			{
				var p = Kit.Obj(names[i], null, typeof(BoxCollider));
				p.transform.position = new Vector3(x[i], 3, 0);
				pieces[i] = p.AddComponent<GargPiece>();
				pieces[i].Child = Kit.Obj("Stone", p.transform);
				pieces[i].gargManager = garg;
			}
			for (int i = 0; i < 3; i++)
			{
				pieces[i].Piece1 = pieces[(i + 1) % 3].gameObject;
				pieces[i].Piece2 = pieces[(i + 2) % 3].gameObject;
			}
			var spare = Kit.Obj("SparePiece", null, typeof(BoxCollider)).AddComponent<GargMover>();
			spare.transform.position = new Vector3(0, -4, -20); // behind the camera: the pointer's ray reaches only the three pieces
			spare.Child = Kit.Obj("Stone", spare.transform);
			garg.gPiece1 = pieces[0].gameObject;
			garg.gPiece2 = pieces[1].gameObject;
			garg.gPiece3 = pieces[2].gameObject;
		}
	}
}
