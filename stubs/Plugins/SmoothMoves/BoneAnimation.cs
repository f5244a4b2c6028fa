// Stand-in of SmoothMoves' BoneAnimation: plays, cross-fades, queues and stops its named clips over frames and fires their user triggers; bone textures and colours are kept as state, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	[RequireComponent(typeof(MeshRenderer))]
	public class BoneAnimation : MonoBehaviour {
		public BoneAnimationData animationData;
		public AnimationClipSM_Lite[] mAnimationClips = new AnimationClipSM_Lite[0];
		public AnimationBone[] mBoneSource = new AnimationBone[0];
		public Transform[] mBoneTransforms = new Transform[0];
		public TriggerFrame[] triggerFrames = new TriggerFrame[0];
		public TextureAtlas[] textureAtlases = new TextureAtlas[0];
		public bool playAutomatically = true;
		// The wrap mode of clips whose own is Default; Default here plays them once.
		public WrapMode wrapMode = WrapMode.Default;
		public bool updateColors;

		// Playback state is this object's own: a clone made by Instantiate starts afresh.
		int m_OwnerId;
		Dictionary<string, AnimationStateSM> m_States;
		List<AnimationStateSM> m_Queue;
		AnimationStateSM m_Current;
		UserTriggerDelegate m_UserTrigger;
		HashSet<string> m_HiddenBones;
		Dictionary<string, string> m_TextureSwaps;
		Color m_MeshColor = Color.white;

		void Own() {
			if (m_OwnerId == GetInstanceID()) return;
			m_OwnerId = GetInstanceID();
			m_States = new Dictionary<string, AnimationStateSM>();
			m_Queue = new List<AnimationStateSM>();
			m_Current = null;
			m_UserTrigger = null;
			m_HiddenBones = new HashSet<string>();
			m_TextureSwaps = new Dictionary<string, string>();
		}

		void Awake() {
			Own();
			if (animationData != null && mAnimationClips.Length == 0) mAnimationClips = animationData.animationClips.ToArray();
			if (animationData != null && mBoneSource.Length == 0) {
				for (int i = 0; i < animationData.boneDataList.Count; i++) AddBone(animationData.boneDataList[i].boneName);
			}
			AnimationManager.Ensure();
		}

		void Start() {
			if (playAutomatically && m_Current == null && mAnimationClips.Length > 0) Play(mAnimationClips[0].animationName);
		}

		void Update() {
			Own();
			AnimationStateSM s = m_Current;
			if (s == null) return;
			s.time += Time.deltaTime * s.speed;
			float length = s.length;
			if (s.time < length) {
				FireTriggers(s, s.frameIndex);
				return;
			}
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong) {
				float over = length > 0f ? s.time % length : 0f;
				if (!FireTriggers(s, s.clip.frameCount - 1)) return;
				s.time = over;
				s.lastFrame = -1;
				FireTriggers(s, s.frameIndex);
			} else if (mode == WrapMode.ClampForever) {
				s.time = length;
				FireTriggers(s, s.frameIndex);
			} else {
				if (!FireTriggers(s, s.clip.frameCount - 1)) return;
				s.enabled = false;
				s.time = 0f;
				m_Current = null;
				if (m_Queue.Count > 0) {
					AnimationStateSM next = m_Queue[0];
					m_Queue.RemoveAt(0);
					Begin(next);
				}
			}
		}

		// Fires the user triggers after the last fired frame up to toFrame; false when a trigger changed the playing clip.
		bool FireTriggers(AnimationStateSM s, int toFrame) {
			for (int f = s.lastFrame + 1; f <= toFrame; f++) {
				s.lastFrame = f;
				FireTriggersAt(s, f);
				if (m_Current != s) return false;
			}
			return true;
		}

		void FireTriggersAt(AnimationStateSM s, int frame) {
			foreach (KeyframeSM k in s.clip.keyframes.ToArray()) {
				if (k.frame != frame || !k.userTriggerCallback || m_UserTrigger == null) continue;
				UserTriggerEvent e = new UserTriggerEvent();
				e.boneAnimation = this;
				e.animationName = s.name;
				e.boneName = BoneName(k.boneDataIndex);
				e.frame = frame;
				e.tag = k.userTriggerTag ?? "";
				m_UserTrigger(e);
			}
		}

		string BoneName(int boneDataIndex) {
			if (animationData != null && boneDataIndex >= 0 && boneDataIndex < animationData.boneDataList.Count) return animationData.boneDataList[boneDataIndex].boneName;
			foreach (AnimationBone b in mBoneSource) {
				if (b.boneNodeIndex == boneDataIndex) return b.boneName;
			}
			return "";
		}

		void Begin(AnimationStateSM s) {
			if (m_Current != null && m_Current != s) {
				m_Current.enabled = false;
				m_Current.time = 0f;
			}
			s.enabled = true;
			s.time = 0f;
			s.lastFrame = -1;
			m_Current = s;
		}

		// The state of a clip. A clip the data lacks (its art is not here) is made on first use: 30 frames at 30 fps, played by the wrap mode (once by default);
		// each of its frames raises a user trigger of no bone, so the game's own trigger data (AnimTriggerMgr) says which frames act.
		public AnimationStateSM this[string name] {
			get {
				Own();
				AnimationStateSM s;
				if (m_States.TryGetValue(name, out s)) return s;
				int i = GetAnimationClipIndex(name);
				AnimationClipSM_Lite clip;
				if (i >= 0) {
					clip = mAnimationClips[i];
				} else {
					clip = new AnimationClipSM_Lite();
					clip.animationName = name;
					for (int f = 0; f < clip.frameCount; f++) clip.keyframes.Add(new KeyframeSM { boneDataIndex = -1, frame = f, userTriggerCallback = true });
					List<AnimationClipSM_Lite> clips = new List<AnimationClipSM_Lite>(mAnimationClips);
					clips.Add(clip);
					mAnimationClips = clips.ToArray();
				}
				s = new AnimationStateSM(clip);
				m_States[name] = s;
				return s;
			}
		}

		// SmoothMoves plays its clips through its own animation; that is this component here.
		public BoneAnimation mAnimation { get { return this; } }

		public bool AnimationClipExists(string name) { return GetAnimationClipIndex(name) >= 0; }

		public int GetAnimationClipIndex(string name) {
			for (int i = 0; i < mAnimationClips.Length; i++) {
				if (mAnimationClips[i] != null && mAnimationClips[i].animationName == name) return i;
			}
			return -1;
		}

		public int GetClipCount() { return mAnimationClips.Length; }

		// As Unity's Play: a clip already playing goes on without rewinding; the others stop.
		public bool Play() { return mAnimationClips.Length > 0 && Play(mAnimationClips[0].animationName); }
		public bool Play(int clipIndex) { return clipIndex >= 0 && clipIndex < mAnimationClips.Length && Play(mAnimationClips[clipIndex].animationName); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

		public bool Play(string name, PlayMode mode) {
			AnimationStateSM s = this[name];
			m_Queue.Clear();
			if (m_Current == s && s.enabled) return true;
			Begin(s);
			return true;
		}

		// Nothing is drawn, so a cross-fade is a play.
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }

		public void PlayQueued(string name) { PlayQueued(name, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public void PlayQueued(string name, QueueMode queue) { PlayQueued(name, queue, PlayMode.StopSameLayer); }

		public void PlayQueued(string name, QueueMode queue, PlayMode mode) {
			AnimationStateSM s = this[name];
			if (queue == QueueMode.PlayNow || m_Current == null) {
				m_Queue.Clear();
				Begin(s);
			} else {
				m_Queue.Add(s);
			}
		}

		public void Stop() {
			Own();
			m_Queue.Clear();
			if (m_Current != null) {
				m_Current.enabled = false;
				m_Current.time = 0f;
				m_Current = null;
			}
		}

		public bool IsPlaying(string name) {
			Own();
			return m_Current != null && m_Current.enabled && m_Current.name == name;
		}

		// Fires the clip's user triggers at the frame now; playback won't fire them again for this run.
		public void ForceAnimationEvent(string name, int frame) {
			AnimationStateSM s = this[name];
			FireTriggersAt(s, frame);
			if (m_Current == s && s.lastFrame < frame) s.lastFrame = frame;
		}

		// SmoothMoves applies the pose at once; nothing is drawn here.
		public void LateFrameUpdate() { }

		public void RegisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate) { Own(); m_UserTrigger += userTriggerDelegate; }
		public void UnregisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate) { Own(); m_UserTrigger -= userTriggerDelegate; }

		// The bone's transform. A bone the data lacks is made on first asking, as a child named after it.
		public Transform GetBoneTransform(string boneName) {
			for (int i = 0; i < mBoneSource.Length && i < mBoneTransforms.Length; i++) {
				if (mBoneSource[i].boneName == boneName && mBoneTransforms[i] != null) return mBoneTransforms[i];
			}
			return AddBone(boneName);
		}

		Transform AddBone(string boneName) {
			GameObject go = new GameObject(boneName);
			Transform t = go.transform;
			t.parent = transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			AnimationBone bone = new AnimationBone();
			bone.boneName = boneName;
			bone.boneNodeIndex = mBoneSource.Length;
			List<AnimationBone> bones = new List<AnimationBone>(mBoneSource);
			bones.Add(bone);
			mBoneSource = bones.ToArray();
			List<Transform> transforms = new List<Transform>(mBoneTransforms);
			while (transforms.Count < bones.Count - 1) transforms.Add(null);
			transforms.Add(t);
			mBoneTransforms = transforms.ToArray();
			return t;
		}

		public void HideBone(string boneName, bool hide) {
			Own();
			if (hide) m_HiddenBones.Add(boneName);
			else m_HiddenBones.Remove(boneName);
		}

		public void ReplaceBoneTexture(string boneName, TextureSearchReplace searchReplace) {
			Own();
			m_TextureSwaps[boneName] = searchReplace.replaceAtlas != null ? searchReplace.replaceAtlas.GetNameFromTextureGUID(searchReplace.replaceTextureGUID) : "";
		}

		public void RestoreBoneTexture(string boneName) { Own(); m_TextureSwaps.Remove(boneName); }

		public void SwapBoneTexture(string boneName, string originalAtlasName, string originalTextureName, string newAtlasName, string newTextureName) {
			Own();
			m_TextureSwaps[boneName + "/" + originalAtlasName + "/" + originalTextureName] = newAtlasName + "/" + newTextureName;
		}

		public void SwapTexture(string originalAtlasName, string originalTextureName, string newAtlasName, string newTextureName) {
			Own();
			m_TextureSwaps[originalAtlasName + "/" + originalTextureName] = newAtlasName + "/" + newTextureName;
		}

		public void RestoreTextures() { Own(); m_TextureSwaps.Clear(); }

		public void SetMeshColor(Color color) { m_MeshColor = color; }

		public void RestoreOriginalMaterials() { m_MeshColor = Color.white; }
	}
}
