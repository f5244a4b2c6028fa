// Stand-in of the ELAN local notification plug-in's EnumTimeType: the unit of a delay or repetition.
public enum EnumTimeType {
	TimeType_Sec,
	TimeType_Day,

	TimerSecond = TimeType_Sec,
}
