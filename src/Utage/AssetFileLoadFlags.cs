/*
 * Load flags for assets, each a separate bit so they combine; for example Streaming|Tsv is 1|8 =
 * 9, and None (0) means no bit is set.
 */
using UnityEngine;
using System;

namespace Utage
{
	// 内部使用のロードフラグ
	[Flags]
	public enum AssetFileLoadFlags {
		None      = 0x0,       ///< なし
		Streaming   = 1 << 0,    ///< ロードしたAudioClipのstreamingフラグ（BGMなどに使用）
		Audio3D   = 1 << 1,    ///< ロードしたAudioClipの3D音源フラグ（効果音などに使用）		
		TextureMipmap = 1 << 2,  ///< Mipmap生成フラグ　
		Tsv      = 1 << 3,  ///< TSVファイルフラグ
	}
}
