// Stand-ins for third-party camera and light effects (Amplify Color, Amplify Motion, SSAO Pro, PP_Pulse,
// GlitchEffect, VolumetricLight), written for this project: plain state holders. AmplifyColorEffect.BlendTo
// moves BlendAmount from 0 to 1 over the given time, then takes the target as its LUT.
using System;
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour {
	public Texture LutTexture, LutBlendTexture;
	public float BlendAmount;
	float blendTime, blendStart;
	Action onFinish;
	public void BlendTo(Texture blendTargetLUT, float blendTimeInSec, Action onFinishBlend) {
		LutBlendTexture = blendTargetLUT; blendTime = blendTimeInSec; blendStart = Time.time; BlendAmount = 0; onFinish = onFinishBlend;
	}
	void Update() {
		if (LutBlendTexture == null) return;
		BlendAmount = blendTime > 0 ? Mathf.Clamp01((Time.time - blendStart) / blendTime) : 1f;
		if (BlendAmount < 1f) return;
		LutTexture = LutBlendTexture; LutBlendTexture = null; BlendAmount = 0;
		onFinish?.Invoke();
	}
}
public class AmplifyMotionEffect : MonoBehaviour { }
public class SSAOPro : MonoBehaviour { }
public class PP_Pulse : MonoBehaviour { public float distance; }
public class GlitchEffect : MonoBehaviour { }
public class VolumetricLight : MonoBehaviour { }
public class VolumetricLightRenderer : MonoBehaviour { }
