// Stand-in of Utage's Crypt: the engine's XOR hiding of its files is not rebuilt; bytes pass as they are.
namespace Utage {
	public static class Crypt {
		public static void EncryptXor(byte[] keyBytes, byte[] bytes) { }
		public static void EncryptXor(byte[] keyBytes, byte[] bytes, int offset, int count) { }
		public static void DecryptXor(byte[] keyBytes, byte[] bytes) { }
		public static void DecryptXor(byte[] keyBytes, byte[] bytes, int offset, int count) { }
	}
}
