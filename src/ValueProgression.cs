/*
 * How a value progresses: Constant, the zero default, or random or eased.
 */
using System;

#region Enums

public enum ValueProgression {
	Constant,
	Random,
	Eased,
	EasedCustom
}
#endregion
