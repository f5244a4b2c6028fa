// Response protocol ids named as this handler names them; the numbers are RES_GAME_PROTOCOL's.
public enum eNetworkOperCode {
	ResCheat = 36,
}
