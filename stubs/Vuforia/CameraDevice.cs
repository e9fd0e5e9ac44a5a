// Stand-in for the AR SDK's camera device: CameraDevice, its frame (the image file CAMERA_FRAME names) and Image (RGB888 or GRAYSCALE).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Vuforia
{
	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		public struct VideoModeData
		{
			public int width;
			public int height;
		}

		public static readonly CameraDevice Instance = new CameraDevice();

		private readonly HashSet<Image.PIXEL_FORMAT> mFormats = new HashSet<Image.PIXEL_FORMAT>();
		private string mFramePath;
		private Texture2D mFrame;

		public bool Started { get; private set; }
		public bool FlashTorch { get; private set; }
		public FocusMode Focus { get; private set; }

		// A fresh device: stopped, torch off, normal focus, no frame formats.
		internal void reset()
		{
			Started = false;
			FlashTorch = false;
			Focus = FocusMode.FOCUS_MODE_NORMAL;
			mFormats.Clear();
		}

		public bool Start()
		{
			Started = true;
			return true;
		}

		// The torch goes out with the camera.
		public bool Stop()
		{
			Started = false;
			FlashTorch = false;
			return true;
		}

		// The torch only lights while the camera runs.
		public bool SetFlashTorchMode(bool on)
		{
			if (on && !Started)
				return false;
			FlashTorch = on;
			return true;
		}

		public bool SetFocusMode(FocusMode mode)
		{
			Focus = mode;
			return true;
		}

		// Frames come only in the formats the app registers, RGB888 and GRAYSCALE; other formats are refused.
		public bool SetFrameFormat(Image.PIXEL_FORMAT format, bool enabled)
		{
			if (format != Image.PIXEL_FORMAT.RGB888 && format != Image.PIXEL_FORMAT.GRAYSCALE)
				return false;
			if (enabled)
				mFormats.Add(format);
			else
				mFormats.Remove(format);
			return true;
		}

		public VideoModeData GetVideoMode()
		{
			var mode = new VideoModeData();
			if (Started)
			{
				mode.width = frame.width;
				mode.height = frame.height;
			}
			return mode;
		}

		public Image GetCameraImage(Image.PIXEL_FORMAT format)
		{
			if (!Started || !mFormats.Contains(format))
				return null;
			Texture2D f = frame;
			return new Image(format, f.pixels, f.width, f.height);
		}

		internal void drawFrame(Texture target)
		{
			if (!Started)
				return;
			Texture2D f = frame;
			target.blit(f.pixels, f.width, f.height);
		}

		// The frame is the image file the CAMERA_FRAME setting names, read again when the setting changes;
		// without one the camera sees a blank 640x480 frame.
		internal Texture2D frame
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("CAMERA_FRAME") ?? "";
				if (mFrame != null && path == mFramePath)
					return mFrame;
				mFramePath = path;
				if (path == "")
				{
					mFrame = new Texture2D(640, 480);
					mFrame.fill(Color.black);
				}
				else
				{
					mFrame = new Texture2D(1, 1);
					mFrame.LoadImage(File.ReadAllBytes(path));
				}
				return mFrame;
			}
		}
	}

	// A camera frame in RGB888 or GRAYSCALE; rows run bottom to top, as the engine's textures hold them.
	public class Image
	{
		public enum PIXEL_FORMAT { UNKNOWN_FORMAT, RGB565, RGB888, GRAYSCALE, RGBA8888 }

		private readonly PIXEL_FORMAT mFormat;
		private readonly int mBytesPerPixel;
		private readonly byte[] mPixels;

		internal Image(PIXEL_FORMAT format, Color[] frame, int width, int height)
		{
			mFormat = format;
			Width = width;
			Height = height;
			mBytesPerPixel = format == PIXEL_FORMAT.RGB888 ? 3 : 1;
			Stride = width * mBytesPerPixel;
			mPixels = new byte[Stride * height];
			for (int i = 0; i < frame.Length; i++)
			{
				Color c = frame[i];
				int o = i * mBytesPerPixel;
				switch (format)
				{
					case PIXEL_FORMAT.RGB888:
						mPixels[o] = Texture2D.toByte(c.r);
						mPixels[o + 1] = Texture2D.toByte(c.g);
						mPixels[o + 2] = Texture2D.toByte(c.b);
						break;
					default:
						mPixels[o] = Texture2D.toByte(0.299f * c.r + 0.587f * c.g + 0.114f * c.b);
						break;
				}
			}
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
		public int BufferWidth { get { return Width; } }
		public int BufferHeight { get { return Height; } }
		public int Stride { get; private set; }

		public void CopyToTexture(Texture2D texture)
		{
			var colors = new Color[Width * Height];
			for (int i = 0; i < colors.Length; i++)
			{
				int o = i * mBytesPerPixel;
				switch (mFormat)
				{
					case PIXEL_FORMAT.RGB888:
						colors[i] = new Color(mPixels[o] / 255f, mPixels[o + 1] / 255f, mPixels[o + 2] / 255f, 1);
						break;
					default:
						colors[i] = new Color(mPixels[o] / 255f, mPixels[o] / 255f, mPixels[o] / 255f, 1);
						break;
				}
			}
			texture.blit(colors, Width, Height);
		}
	}
}
