namespace P3Defines
{
    // 네트워크 정의.
    public static class Network
    {
        // Which server the client talks to; _None until one is chosen.
        public enum eServerType
        {
            _None = 0,
        }
    }
}
