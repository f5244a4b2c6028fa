// Stand-in of LeanTween's LeanTweenType: the ease curves the callers name.
public enum LeanTweenType {
	linear,
	easeInQuad,
	easeOutQuad,
	easeOutQuart,
	easeInSine,
	easeInOutSine,
	easeInExpo,
	easeOutExpo,
	easeOutBack,
	easeOutBounce,
	easeInOutBounce,
	punch
}
