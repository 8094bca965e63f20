// Stand-ins for Unity's Standard Assets image effects and camera scripts, written for this project: plain
// state holders (enabled and their fields); nothing is rendered.
using UnityEngine;

namespace UnitySampleAssets.ImageEffects {
public class Vignetting : MonoBehaviour { public float intensity = 0.375f, blur, blurSpread = 0.75f, chromaticAberration = 0.2f; }
public class MotionBlur : MonoBehaviour { public float blurAmount = 0.8f; public bool extraBlur; }
public class Blur : MonoBehaviour { public int iterations = 3; public float blurSpread = 0.6f; }
public class ColorCorrectionCurves : MonoBehaviour { public float saturation = 1f; }
public class NoiseEffect : MonoBehaviour { public float grainIntensityMin = 0.1f, grainIntensityMax = 0.2f, grainSize = 2f; }
}

public class Bloom : MonoBehaviour { public float bloomIntensity = 0.5f, bloomThreshold = 0.5f; }
public class DepthOfField34 : MonoBehaviour { public float focalPoint = 1f; }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class GlobalFog : MonoBehaviour { public Color globalFogColor = Color.grey; }
public class Fisheye : MonoBehaviour { public float strengthX = 0.05f, strengthY = 0.05f; }
