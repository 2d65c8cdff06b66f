namespace quavoza {
    /// <summary>
    /// 服务器回调方法回调方式（消息是基于回调方式）
    /// </summary>
    public interface ConnectionListen {
        /// <summary>
        /// 消息类型回调方法
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="length">长度</param>
        /// <param name="data">数据</param>
        /// <param name="cl">是哪个连接发来的</param>
        void run(int type, int length, byte[] data, Client cl);

        /// <summary>
        /// 运行信息（连接成功后会回调这里）
        /// </summary>
        /// <param name="isServer">是否服务器启动</param>
        /// <param name="type">连接状态</param>
        /// <param name="isComputer">是windows直连</param>
        void executionInfo(bool isServer, int type, bool isComputer);
    }
}
