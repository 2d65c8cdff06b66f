namespace quavoza {
    /// <summary>
    /// 对象接口
    /// </summary>
    public interface YXObjectInterFace {
        /// <summary>
        /// 加载数据
        /// </summary>
        void loadData(Vector data);
        
        /// <summary>
        /// 保存数据
        /// </summary>
        void saveData(Vector data);
    }
}
