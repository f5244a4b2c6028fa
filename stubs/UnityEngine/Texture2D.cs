// Stand-in of Unity's Texture2D: a size and its pixels kept in memory; LoadImage keeps the bytes.
namespace UnityEngine {
	public sealed class Texture2D : Texture {
		Color[] m_Pixels;
		byte[] m_Encoded;

		internal override Object CloneAsset() {
			Texture2D t = (Texture2D)CloneShallow();
			t.m_Pixels = (Color[])m_Pixels.Clone();
			return t;
		}

		public TextureFormat format { get; private set; } = TextureFormat.ARGB32;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			this.format = format;
			m_Pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) {
			// Out-of-range coordinates give clear in this stub; Unity clamps or repeats them by
			// wrapMode.
			if (x < 0 || y < 0 || x >= width || y >= height) return Color.clear;
			return m_Pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			m_Pixels[y * width + x] = color;
		}
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool LoadImage(byte[] data) { m_Encoded = data; return data != null && data.Length > 0; }
		/// <summary>
		/// This stub returns the bytes last given to LoadImage, not a PNG encoding of the current
		/// pixels as Unity does.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Encoded ?? new byte[0]; }
		public void Compress(bool highQuality) { }
	}
}
