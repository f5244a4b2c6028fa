/*
 * Stores and loads byte data, binary records and audio clips as files, passing them through
 * key-based encode and decode hooks. A Unity component turns its serialized key into UTF-8 bytes,
 * and every encode or decode call passes those bytes along with the data. Whole-buffer writes
 * compress and then encode by default, while the no-compress path encodes in place, chunk by
 * chunk, through shared static work arrays. Sound files are a 12-byte header of three ints
 * followed by interleaved 16-bit samples. Failed operations log the exception and return false
 * instead of throwing.
 */
using UnityEngine;
using System.IO;

namespace Utage
{
	/// <summary>
	/// ファイルのIO管理
	/// </summary>
	[AddComponentMenu("Utage/Lib/File/FileIOManager")]
	public class FileIOManager : MonoBehaviour
	{
		/// <summary>
		/// SDKで作成・利用するフォルダ名
		/// </summary>
		const string sdkDirectoryName = "Utage/";

		/// <summary>
		/// SDKが作業エリアとして確保した永続ファイル格納フォルダパス
		/// </summary>
		public static string SdkPersistentDataPath { get { return Application.persistentDataPath + "/" + sdkDirectoryName; } }

		/// <summary>
		/// SDKが作業エリアとして確保したキャッシュファイル格納フォルダパス
		/// </summary>
		public static string SdkTemporaryCachePath { get { return Application.temporaryCachePath + "/" + sdkDirectoryName; } }
	
		//音声ファイル書き込み時のヘッダバイト数
		const int audioHeaderSize = 3 * 4;

		//ファイル書き出し用のサイズ
		//メモリ不足にならないようにするための処置
		const int maxWorkBufferSize = 1024 * 256;
		/// <summary>
		/// 128K values converted to shorts take 128K × 2 = 256 KB, which is exactly the size of
		/// workBufferArray, so one converted audio chunk always fits in the byte buffer.
		/// </summary>
		const int maxAudioWorkSize = 1024 * 128;

		//一時作業バッファ
		static int[] audioHeader = new int[(int)SoundHeader.Max];
		/// <summary>
		/// The work arrays are static, so every instance and the static ReadAudioFromMem share
		/// them; calls that use them must not overlap.
		/// </summary>
		static byte[] workBufferArray = new byte[maxWorkBufferSize];
		static short[] audioShortWorkArray = new short[maxAudioWorkSize];
		static float[] audioSamplesWorkArray = new float[maxAudioWorkSize];


		/// <summary>
		/// 音声ヘッダの各要素のインデックス
		/// </summary>
		enum SoundHeader
		{
			/// <summary>
			/// The order of these values is the order of the ints in the file header: samples, then
			/// channels, then frequency.
			/// </summary>
			Samples = 0,
			Channels = 1,
			Frequency = 2,
			Max = 3,
		}
		/// <summary>
		/// マジックIDを作成する
		/// </summary>
		public static int ToMagicID(char id0, char id1, char id2, char id3)
		{
			// Packs the four chars into one int with id0 in the lowest byte, so 'A','B','C','D'
			// (65,66,67,68) gives 0x44434241. Each char code is expected to fit in one byte,
			// because a larger code would add into the neighbouring byte.
			return (id3 << 24) + (id2 << 16) + (id1 << 8) + id0;
		}
		
		/// <summary>
		/// 暗号化キー
		/// </summary>
		[SerializeField]
		string cryptKey = "InputOriginalKey";
		/// <summary>
		/// Filled from cryptKey in Awake, or lazily by ReadBinaryDecode; it is null until one of
		/// them runs.
		/// </summary>
		byte[] cryptKeyBytes;
		//暗号化処理のカスタマイザ
		public static System.Func<byte[], byte[], byte[]> CustomEncode
		{
			get { return customEncode; }
			set { customEncode = value; }
		}
		/// <summary>
		/// The hooks are static, so assigning one changes encoding for every instance; each hook
		/// receives the key bytes first and the data second.
		/// </summary>
		static System.Func<byte[], byte[], byte[]> customEncode = DefaultEncode;
		//複合化処理のカスタマイザ
		public static System.Func<byte[], byte[], byte[]> CustomDecode
		{
			get { return customDecode; }
			set { customDecode = value; }
		}
		static System.Func<byte[], byte[], byte[]> customDecode = DefaultDecode;

		public static System.Action<byte[], byte[], int,int> CustomEncodeNoCompress
		{
			get { return customEncodeNoCompress; }
			set { customEncodeNoCompress = value; }
		}
		/// <summary>
		/// The no-compress hooks work in place on the range [offset, offset+count) and return
		/// nothing, which lets callers encode a reused work buffer chunk by chunk.
		/// </summary>
		static System.Action<byte[], byte[], int, int> customEncodeNoCompress = DefaultEncodeNoCompress;

		public static System.Action<byte[], byte[], int, int> CustomDecodeNoCompress
		{
			get { return customDecodeNoCompress; }
			set { customDecodeNoCompress = value; }
		}
		static System.Action<byte[], byte[], int, int> customDecodeNoCompress = DefaultDecodeNoCompress;


		//暗号化処理のデフォルト実装
		static byte[] DefaultEncode(byte[] keyBytes, byte[] bytes)
		{
			//データ自体を圧縮してから、暗号化
			byte[] compressBytes = Compression.Compress(bytes);
			// The XOR runs in place on the compressed array, so the returned array is the same one
			// that was just encrypted.
			Crypt.EncryptXor(keyBytes, compressBytes);
			return compressBytes;
		}

		//複合化処理のデフォルト実装
		static byte[] DefaultDecode(byte[] keyBytes, byte[] bytes)
		{
			//データ自体を複合化してから、解凍
			Crypt.DecryptXor(keyBytes, bytes);
			// Decryption changes the caller's array in place before it is decompressed, which is
			// the reverse of DefaultEncode's order.
			byte[] data = Compression.Decompress(bytes);
			return data;
		}

		static void DefaultEncodeNoCompress(byte[] keyBytes, byte[] bytes,int offset,int count)
		{
			Crypt.EncryptXor(keyBytes, bytes, offset,count);
			return;
		}

		//複合化処理のデフォルト実装
		static void DefaultDecodeNoCompress(byte[] keyBytes, byte[] bytes, int offset, int count)
		{
			Crypt.DecryptXor(keyBytes, bytes,offset, count);
		}

		/// <summary>
		/// 暗号化キーのバイト列
		/// </summary>
		public byte[] CryptKeyBytes { get { return cryptKeyBytes; } }

		void Awake()
		{
			cryptKeyBytes = System.Text.Encoding.UTF8.GetBytes(cryptKey);
		}

		//バイト列のデコード
		public byte[] Decode(byte[] bytes)
		{
			return CustomDecode(cryptKeyBytes, bytes);
		}

		//バイト列のデコード
		public void DecodeNoCompress(byte[] bytes)
		{
			// Decodes the whole array in place, starting at index 0 and running to its full
			// length.
			CustomDecodeNoCompress.Invoke(cryptKeyBytes, bytes,0,bytes.Length);
		}

		public bool Write(string path,byte[] bytes)
		{
			try
			{
				//ファイル作成
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					//メモリ不足にならないように、分割して書き込み
					int offset = 0;
					do
					{
						// The do-while runs at least once, so an empty array writes zero bytes and
						// still leaves an empty file, because FileMode.Create truncates any
						// existing file.
						int length = Mathf.Min(maxWorkBufferSize, bytes.Length - offset);
						fs.Write(bytes, offset, length);
						offset += length;
					}
					while (offset < bytes.Length);
				}
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
				return false;
			}
		}

		/// <summary>
		/// バイナリファイル形式での読み込み
		/// </summary>
		public bool ReadBinaryDecode(string path, System.Action<BinaryReader> callbackRead)
		{
			try
			{
				// A missing file returns false without logging, unlike every other failure below.
				if (!Exists(path))
				{
					return false;
				}
				if (cryptKeyBytes == null)
				{
					// This covers calls made before Awake has built the key bytes.
					cryptKeyBytes = System.Text.Encoding.UTF8.GetBytes(cryptKey);
				}
				//内容を一旦すべて読み込んで複合化
				byte[] bytes = CustomDecode.Invoke(cryptKeyBytes, FileReadAllBytes(path));
				//読み込みに変換して渡す
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					using (BinaryReader reader = new BinaryReader(ms))
					{
						// Any exception thrown inside the callback is also caught below and turned
						// into a false return.
						callbackRead(reader);
					}
				}
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(LanguageErrorMsg.LocalizeTextFormat(ErrorMsg.FileRead, path, e.ToString()));
				return false;
			}
		}
		
		/// <summary>
		/// バイナリファイル形式での書き込み
		/// ディレクトリがなければ呼び出し側で作成してください
		/// </summary>
		public bool WriteBinaryEncode(string path, System.Action<BinaryWriter> callbackWrite)
		{
			try
			{
				//書き込みする内容は、一旦メモリ上で作成
				using (MemoryStream ms = new MemoryStream())
				{
					using (BinaryWriter writer = new BinaryWriter(ms))
					{
						// The writer is disposed before ToArray so that its buffered data reaches
						// the stream; MemoryStream.ToArray still works after the stream is closed.
						callbackWrite(writer);
					}
					// The whole encoded result is built in memory and then written in one call.
					FileWriteAllBytes(path, CustomEncode(cryptKeyBytes, ms.ToArray()));
				}
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(LanguageErrorMsg.LocalizeTextFormat(ErrorMsg.FileWrite, path, e.ToString()));
				return false;
			}
		}

		/// <summary>
		/// バイトデータを file に書き込む
		/// ディレクトリがなければ呼び出し側で作成してください
		/// </summary>
		public bool WriteEncode(string path, byte[] bytes)
		{
			try
			{
				FileWriteAllBytes(path, CustomEncode(cryptKeyBytes, bytes));
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(LanguageErrorMsg.LocalizeTextFormat(ErrorMsg.FileWrite, path, e.ToString()));
				return false;
			}
		}

		/// <summary>
		/// 入力された Bytes を圧縮せずに暗号化して file に書き込む
		/// </summary>
		public bool WriteEncodeNoCompress(string path, byte[] bytes)
		{
			try
			{
				//メモリ不足にならないように、ワークバッファを使って分割して暗号化してから書き込み
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					int offset = 0;
					do
					{
						int length = Mathf.Min(maxWorkBufferSize, bytes.Length - offset);
						// The source array is copied into the shared buffer before encoding, so
						// the caller's bytes stay unchanged.
						System.Buffer.BlockCopy(bytes, offset, workBufferArray, 0, length);
						CustomEncodeNoCompress.Invoke(cryptKeyBytes, workBufferArray, 0, length);
						fs.Write(workBufferArray, 0, length);
						offset += length;
					}
					while (offset < bytes.Length);
				}
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
				return false;
			}
		}

		/// <summary>
		/// 入力された音声クリップを暗号化して file に書き込む
		/// ヘッダ情報と音声信号を読み込んだだけの波形データだ
		/// </summary>
		public bool WriteSound(string path, AudioClip audioClip)
		{
			try
			{
				//音声ヘッダー情報作成
				audioHeader[(int)SoundHeader.Samples] = audioClip.samples;
				audioHeader[(int)SoundHeader.Frequency] = audioClip.frequency;
				audioHeader[(int)SoundHeader.Channels] = audioClip.channels;
				//音声波形データ情報を作成
				//音声のサイズ：samples * 2byte * channels 
				int soundDataSize = audioClip.samples * audioClip.channels;

				//指定パスにファイルを作成
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					//ヘッダーを暗号化して書き込みだ
					System.Buffer.BlockCopy(audioHeader, 0, workBufferArray, 0, audioHeaderSize);
					CustomEncodeNoCompress.Invoke(cryptKeyBytes, workBufferArray, 0, audioHeaderSize);
					fs.Write(workBufferArray, 0, audioHeaderSize);

					//音声波形データも、メモリ不足にならないように、分割して書き込み
					int offset = 0;
					do
					{
						// Each chunk holds at most 131072 values, which is 65536 frames for a
						// stereo clip.
						int length = Mathf.Min(audioSamplesWorkArray.Length, soundDataSize - offset);
						//BlockCopyは、Unity独特のAudioClipのGetData、SetDataの単位「Sample」と、.NETの単位「Byte」のの違いを吸収できる
						//ただ byte単位のコピーという都合上、 16bitサンプル型 への変換だけ自分で対応ですね
						audioClip.GetData(audioSamplesWorkArray, offset / audioClip.channels);
						for (int i = 0; i < length; ++i)
						{
							// Scales [-1,1] floats to 16-bit: 1.0 becomes 32767, and -0.5 becomes
							// -16383 because the cast truncates toward zero.
							audioShortWorkArray[i] = (short)(0x7FFF * audioSamplesWorkArray[i]);
						}
						int size = length * 2;
						System.Buffer.BlockCopy(audioShortWorkArray, 0, workBufferArray, 0, size);
						CustomEncodeNoCompress.Invoke(cryptKeyBytes, workBufferArray, 0, size);
						fs.Write(workBufferArray, 0, size);
						offset += length;
					}
					while (offset < soundDataSize);
				}
				return true;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
				return false;
			}
		}

		//バイト列から、音声クリップを作成
		public static AudioClip ReadAudioFromMem(string name,byte[] bytes)
		{
			// Creates a 2D clip.
			return ReadAudioFromMem(name, bytes, false);
		}

		//バイト列から、音声クリップを作成
		public static AudioClip ReadAudioFromMem(string name, byte[] bytes,bool is3D)
		{
			//ヘッダを読み込む
			System.Buffer.BlockCopy(bytes, 0, audioHeader, 0, audioHeaderSize);
			//音声クリップ作成
			AudioClip audioClip = AudioClip.Create(name, audioHeader[(int)SoundHeader.Samples], audioHeader[(int)SoundHeader.Channels], audioHeader[(int)SoundHeader.Frequency], is3D, false);
			//音声波形データ情報を作成
			//音声のサイズ：samples * 2byte * channels 
			int soundDataSize = audioHeader[0] * audioHeader[(int)SoundHeader.Channels];

			//音声波形データ読み込み、設定
			int offset = 0;
			// The sample data starts right after the 12-byte header, and this value tracks the
			// byte position in the input.
			int offsetByted = audioHeaderSize;
			do
			{
				int length = Mathf.Min(audioSamplesWorkArray.Length, soundDataSize - offset);
				//BlockCopyは、Unity独特のAudioClipのGetData、SetDataの単位「Sample」と、.NETの単位「Byte」のの違いを吸収できる
				//ただ byte単位のコピーという都合上、 16bitサンプル型 への変換だけ自分で対応ですね
				//MemoryCopy(UInt16)
				System.Buffer.BlockCopy(bytes, offsetByted, audioShortWorkArray, 0, length * 2);
				offsetByted += length * 2;
				float[] convertFloatArray;
				// SetData writes as many values as the array holds, so a full chunk reuses the
				// work array while a shorter last chunk gets an array of exactly its own length.
				if (length == audioSamplesWorkArray.Length)
				{
					convertFloatArray = audioSamplesWorkArray;
				}
				else
				{
					convertFloatArray = new float[length];
				}
				for (int i = 0; i < length; ++i)
				{
					// Reverses the write scaling: 32767 becomes 1.0 and -16383 becomes about
					// -0.49998.
					convertFloatArray[i] = 1.0f * audioShortWorkArray[i] / 32767.0f;
				}
				// The header and samples are read as plain values; this method does no decoding
				// itself.
				audioClip.SetData(convertFloatArray, offset/ audioClip.channels);
				offset += length;
			}
			while (offset < soundDataSize);
			// The returned clip has no stream behind it (the last argument of AudioClip.Create is
			// false), so all its data comes from the SetData calls above.
			return audioClip;
		}
		


		/// <summary>
		/// ディレクトリ作成
		/// 必要な時にのみ呼ばれる
		/// ファイル読み書きのタイミングで毎回呼ぶのは処理コストが高いので、極力ここを回避するのが理想
		/// </summary>
		public void CreateDirectory(string path)
		{
			//ディレクトリ情報取得
			string directoryName = Path.GetDirectoryName(path);
			//あぶないエラー回避
			if (!Directory.Exists(directoryName))
			{
				//ディレクトリ作成する
				Directory.CreateDirectory(directoryName);
			}
		}

		/// <summary>
		/// ファイルが存在するか検査
		/// </summary>
		public bool Exists(string path)
		{
			// Callers in this class use this check to turn a missing file into a false return
			// instead of an exception.
			return File.Exists(path);
		}

		/// <summary>
		/// ファイルを読み込んだだけのバイト列を返す
		/// </summary>
		byte[] FileReadAllBytes(string path)
		{
			return File.ReadAllBytes(path);
		}

		/// <summary>
		/// バイトデータを file に書き込む
		/// </summary>
		void FileWriteAllBytes(string path, byte[] bytes)
		{
			File.WriteAllBytes(path, bytes);
		}

		/// <summary>
		/// ファイルを削除
		/// </summary>
		public void Delete(string path)
		{
			// File.Delete does not throw when the file is absent, but exceptions for a bad path or
			// a locked file are not caught here.
			File.Delete(path);
		}
	}
}
