// Stand-in of NGUI's ByteReader: reads UTF-8 lines and CSV rows from a byte buffer (a text asset's bytes).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ByteReader {
	byte[] mBuffer;
	int mOffset = 0;

	public ByteReader(byte[] bytes) {
		mBuffer = bytes;
		// A UTF-8 byte order mark is not part of the first line.
		if (mBuffer != null && mBuffer.Length >= 3 && mBuffer[0] == 0xEF && mBuffer[1] == 0xBB && mBuffer[2] == 0xBF) mOffset = 3;
	}

	public ByteReader(TextAsset asset) : this(asset != null ? asset.bytes : null) { }

	public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

	public string ReadLine() { return ReadLine(true); }

	/// <summary>The next line without its line break, or null at the end; empty lines are skipped when asked.</summary>
	public string ReadLine(bool skipEmptyLines) {
		if (mBuffer == null) return null;
		int max = mBuffer.Length;
		if (skipEmptyLines) {
			while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;
		}
		if (mOffset >= max) {
			mOffset = max;
			return null;
		}
		int end = mOffset;
		while (end < max && mBuffer[end] != '\n' && mBuffer[end] != '\r') ++end;
		string line = Encoding.UTF8.GetString(mBuffer, mOffset, end - mOffset);
		if (end < max && mBuffer[end] == '\r' && end + 1 < max && mBuffer[end + 1] == '\n') ++end;
		mOffset = end < max ? end + 1 : max;
		return line;
	}

	/// <summary>The next CSV row (quoted fields may hold commas, doubled quotes and line breaks), or null at the end.</summary>
	public List<string> ReadCSV() {
		string line = ReadLine(true);
		if (line == null) return null;
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool inQuotes = false;
		for (;;) {
			for (int i = 0; i < line.Length; ++i) {
				char ch = line[i];
				if (inQuotes) {
					if (ch == '"') {
						if (i + 1 < line.Length && line[i + 1] == '"') {
							field.Append('"');
							++i;
						} else {
							inQuotes = false;
						}
					} else {
						field.Append(ch);
					}
				} else if (ch == '"' && field.Length == 0) {
					inQuotes = true;
				} else if (ch == ',') {
					fields.Add(field.ToString());
					field.Length = 0;
				} else {
					field.Append(ch);
				}
			}
			if (!inQuotes) break;
			line = ReadLine(false);
			if (line == null) break;
			field.Append('\n');
		}
		fields.Add(field.ToString());
		return fields;
	}
}
