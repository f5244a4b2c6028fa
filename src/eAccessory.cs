public enum eAccessory
{
	_None,

	Acc1, //사자성	
	Acc2, //상의 쿤쨔
	Acc3, //하의 쿤쨔
	Acc4, //로브
	Acc5, //토끼순악
	Acc6, //곰순악
	Acc7, //선물상자순악
	Acc8, //불꽃순악
	Acc9, //수염
	Acc10, //해적 안대
	Acc11, //해적 동전
	Acc12, //몽둥이
	Acc13, //훤
	Acc14, //곤륜쥬블
	Vampire, //플레이어 흡혈귀얼굴 부속객체
	/// <summary>
	/// _End equals 16, one past Vampire, so it can bound loops over real entries.
	/// </summary>
	_End
}

public enum eAccessoryTail
{
	_None,

	Tail1, //여우꼬리
	Tail2, //진여우꼬리
	Tail3, //휘황찬란 여우꼬리
	_End
}
