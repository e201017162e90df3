// Stand-in for NGUI's widgets: only the state that the game's scripts set and read. A click is
// NGUI's OnClick message, which the example's click command sends.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UISprite : MonoBehaviour { public string spriteName; }

public class UIFilledSprite : MonoBehaviour { public float fillAmount; }

public class UIImageButton : MonoBehaviour { public string normalSprite, hoverSprite, pressedSprite; }

public class UISlider : MonoBehaviour {
	float value;
	// Kept in 0..1, as NGUI's slider keeps it.
	public float sliderValue { get => value; set => this.value = Math.Clamp(value, 0, 1); }
}
