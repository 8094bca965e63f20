// Stand-ins for Unity's Standard Assets image effects and camera scripts, written for this project: plain
// state holders (enabled and their fields); nothing is rendered.
using UnityEngine;

namespace UnitySampleAssets.ImageEffects {
public class Vignetting : MonoBehaviour { public float blur, chromaticAberration = 0.2f; }
public class MotionBlur : MonoBehaviour { public float blurAmount = 0.8f; }
public class Blur : MonoBehaviour { }
public class ColorCorrectionCurves : MonoBehaviour { public float saturation = 1f; }
public class NoiseEffect : MonoBehaviour { public float grainSize = 2f; }
}

public class Bloom : MonoBehaviour { }
public class DepthOfField34 : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class GlobalFog : MonoBehaviour { public Color globalFogColor = Color.grey; }
public class Fisheye : MonoBehaviour { public float strengthX = 0.05f, strengthY = 0.05f; }
