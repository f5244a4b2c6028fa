// Keys of an operation response's parameters: 1 holds the protobuf bytes of the message, 2 its protocol id (an int).
public enum eResponseCode {
	DataSet = 1,
}
