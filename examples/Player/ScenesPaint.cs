// The painting scenes: "Paint" (UtilitiesViewers.kScenePintar: the canvas, its painter, the
// toolbox with its picker buttons and the brush icons), the touch pad and initPaint's plane
// under their scripts' names, and the mouse-over marker ("MouseOver").
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterPaint()
	{
		SceneManager.Register(UtilitiesViewers.kScenePintar, Paint);
		SceneManager.Register("PaintTouchControl", PaintTouchControlScene);
		SceneManager.Register("initPaint", () => new GameObject("initPaint").AddComponent<initPaint>());
		SceneManager.Register("MouseOver", MouseOverScene);
	}

	/** The main camera: a tk2dCamera that maps screen pixels to world units 1:1. */
	static void PaintCamera()
	{
		var camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
	}

	/** A 64x64 white canvas at (100,100) scaled 64: one world unit a pixel. */
	static void Paint()
	{
		PaintCamera();
		var lienzo = new GameObject("Lienzo");
		lienzo.transform.position = new Vector3(100, 100, 0);
		lienzo.transform.localScale = new Vector3(64, 64, 1);
		var texture = new Texture2D(64, 64);
		var white = new Color[64 * 64];
		for (int i = 0; i < white.Length; i++) white[i] = Color.white;
		texture.SetPixels(white);
		lienzo.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = texture };

		var brush = new GameObject("Brush");
		brush.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(8, 8) };
		brush.SetActive(false);

		var painter = new GameObject("Painter").AddComponent<PaintToolController>();
		painter.Lienzo = lienzo.transform;
		painter.Brush = brush.transform;

		var toolbox = new GameObject("toolbox");
		toolbox.AddComponent<ControllerPaintMenu>().painter = painter;
		var pickers = new[] {
			new { name = "colorRed", color = Color.red }, new { name = "colorBlue", color = Color.blue },
			new { name = "waxGreen", color = Color.green }, new { name = "pencilBlack", color = Color.black },
			new { name = "smallTip", color = Color.white }, new { name = "bigTip", color = Color.white },
			new { name = "smallTipWax", color = Color.white }, new { name = "bigTipWax", color = Color.white },
			new { name = "smallTipPen", color = Color.white }, new { name = "bigTipPen", color = Color.white },
			new { name = "snapShot", color = Color.white } };
		foreach (var p in pickers)
		{
			var button = new GameObject(p.name);
			button.transform.SetParent(toolbox.transform, false);
			var detail = button.AddComponent<PaintToolDetail>();
			detail.toolbox = toolbox;
			detail.sprite = button.AddComponent<tk2dSprite>();
			detail.sprite.color = p.color;
		}

		var controller = new GameObject("PaintController").AddComponent<PaintController>();
		controller.WaxBrush = new GameObject("WaxBrush");
		controller.WaxBrush.SetActive(false);
		controller.EraserBrush = new GameObject("EraserBrush");
		controller.EraserBrush.SetActive(false);
		controller.Painter = painter.gameObject;
	}

	/** The touch pad: its own renderer takes the screen-sized texture. */
	static void PaintTouchControlScene()
	{
		var pad = new GameObject("PaintTouchControl");
		pad.AddComponent<MeshRenderer>();
		pad.AddComponent<PaintTouchControl>();
	}

	/** A 100x100 collider at (200,200) and the marker (hidden) that follows the pointer over it. */
	static void MouseOverScene()
	{
		PaintCamera();
		GameObject canvas = UI("Canvas", null, Screen.width, Screen.height);
		GameObject cursor = UI("cursor", canvas.transform, 32, 32);
		cursor.AddComponent<Image>();
		cursor.SetActive(false);
		var target = new GameObject("MouseOver");
		target.transform.position = new Vector3(200, 200, 0);
		target.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		var mouseOver = target.AddComponent<MouseOver>();
		mouseOver.cursorDeMierda = cursor.GetComponent<Image>();
		mouseOver.activo = true;
	}
}
