// Stand-in of Utage's Compression: the engine's packing of its files is not rebuilt; bytes pass as they are.
namespace Utage {
	public static class Compression {
		public static byte[] Compress(byte[] bytes) { return (byte[])bytes.Clone(); }
		public static byte[] Decompress(byte[] bytes) { return (byte[])bytes.Clone(); }
	}
}
