// Replacement for the AdvancedMobilePaint painting asset, with the members the scripts call: a drawing surface
// (RGBA pixels, rows from the bottom) on a UI object. While drawing is enabled and the pointer is held over the
// surface, a circle of the brush size is painted there: the pattern's pixels when a pattern is given, else the
// colour (alpha 0 erases), inside the lock area when useLockArea.
using System;
using UnityEngine;

namespace AdvancedMobilePaint
{
	public enum VectorBrush { Circle }

	public enum BrushProperties { Default }

	public enum DrawMode { Default }

	public class AdvancedMobilePaint : MonoBehaviour
	{
		public byte[] pixels;
		public bool drawEnabled;
		public bool useLockArea;
		public bool useThreshold;
		public BrushProperties brushMode;
		public DrawMode drawMode;

		int width, height;
		Texture2D mask;
		bool[] lockArea;
		int brushSize = 32;
		Color brushColor = Color.white;
		Texture2D pattern;
		bool replaceColor;

		public void SetDrawingTexture(Texture2D texture)
		{
			width = texture.width;
			height = texture.height;
			pixels = (byte[])texture.rgba.Clone();
		}

		public void SetDrawingMask(Texture2D texture) { mask = texture; }

		// The lock area: the mask's pixels joined to (x, y) through pixels of its colour (near it, with useThreshold).
		public void CreateAreaLockMask(int x, int y)
		{
			lockArea = new bool[mask.width * mask.height];
			int seed = (y * mask.width + x) * 4;
			System.Collections.Generic.Stack<int> open = new System.Collections.Generic.Stack<int>();
			open.Push(y * mask.width + x);
			while (open.Count > 0)
			{
				int i = open.Pop();
				if (lockArea[i] || !SameArea(mask.rgba, i * 4, seed))
					continue;
				lockArea[i] = true;
				int px = i % mask.width, py = i / mask.width;
				if (px > 0) open.Push(i - 1);
				if (px < mask.width - 1) open.Push(i + 1);
				if (py > 0) open.Push(i - mask.width);
				if (py < mask.height - 1) open.Push(i + mask.width);
			}
		}

		bool SameArea(byte[] rgba, int a, int b)
		{
			for (int c = 0; c < 4; c++)
				if (Math.Abs(rgba[a + c] - rgba[b + c]) > (useThreshold ? 25 : 0))
					return false;
			return true;
		}

		// repeatPattern and smooth are taken for the callers; the replacement paints one way.
		public void SetVectorBrush(VectorBrush brushType, int brushSize, Color brushColor, Texture2D pattern, bool repeatPattern, bool replaceColor, bool useLockArea, bool smooth)
		{
			this.brushSize = brushSize;
			this.brushColor = brushColor;
			this.pattern = pattern;
			this.replaceColor = replaceColor;
			this.useLockArea = useLockArea;
		}

		public int paintedPixels
		{
			get
			{
				int count = 0;
				for (int i = 3; pixels != null && i < pixels.Length; i += 4)
					if (pixels[i] > 0)
						count++;
				return count;
			}
		}

		void Update()
		{
			RectTransform rect = transform as RectTransform;
			Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (!drawEnabled || pixels == null || !Input.GetMouseButton(0) || !rect.Contains(pointer))
				return;
			Vector3[] corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			int cx = (int)((pointer.x - corners[0].x) / (corners[3].x - corners[0].x) * width);
			int cy = (int)((pointer.y - corners[0].y) / (corners[1].y - corners[0].y) * height);
			int r = brushSize / 2;
			for (int y = Math.Max(0, cy - r); y < Math.Min(height, cy + r + 1); y++)
				for (int x = Math.Max(0, cx - r); x < Math.Min(width, cx + r + 1); x++)
					if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r && (!useLockArea || lockArea == null || InLockArea(x, y)))
						Paint(x, y);
		}

		bool InLockArea(int x, int y)
		{
			int mx = x * mask.width / width, my = y * mask.height / height;
			return lockArea[my * mask.width + mx];
		}

		void Paint(int x, int y)
		{
			int i = (y * width + x) * 4;
			if (pattern != null)
			{
				int p = ((y * pattern.height / height) * pattern.width + x * pattern.width / width) * 4;
				Array.Copy(pattern.rgba, p, pixels, i, 4);
				return;
			}
			byte[] color = { (byte)(brushColor.r * 255), (byte)(brushColor.g * 255), (byte)(brushColor.b * 255), (byte)(brushColor.a * 255) };
			float a = replaceColor ? 1 : brushColor.a;
			for (int c = 0; c < 3; c++)
				pixels[i + c] = (byte)(color[c] * a + pixels[i + c] * (1 - a));
			pixels[i + 3] = replaceColor ? color[3] : (byte)Math.Min(255, color[3] + pixels[i + 3] * (1 - a));
		}
	}
}
