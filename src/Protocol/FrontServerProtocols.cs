// Photon operation code of every game request; the protocol id and the protobuf bytes travel as its parameters, and the response comes back under the same code.
public enum FrontServerProtocols {
	Request = 1,
}
