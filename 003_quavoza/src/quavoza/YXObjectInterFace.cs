namespace quavoza {
    /// <summary>
    /// 对象接口
    /// </summary>
    public interface YXObjectInterFace {
        /// <summary>
        /// 加载数据
        /// </summary>
        void loadData(yxexpand.Vector data);
        
        /// <summary>
        /// 保存数据
        /// </summary>
        void saveData(yxexpand.Vector data);
    }
}
