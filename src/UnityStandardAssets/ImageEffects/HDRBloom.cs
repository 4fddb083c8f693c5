/*
 * Declares option enums for bloom effects: tweak level, HDR mode, screen blend mode and lens flare
 * style.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex,
	}

	public enum HDRBloomMode
	{
		Auto,
		On,
		Off,
	}

	public enum BloomScreenBlendMode
	{
		Screen = 0,
		Add = 1,
	}

    public enum LensflareStyle34
	{
    	Ghosting    = 0,
		Anamorphic  = 1,
		Combined    = 2,
	}
}
