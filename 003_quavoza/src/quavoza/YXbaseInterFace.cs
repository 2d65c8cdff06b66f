using System;

namespace quavoza {
    /// <summary>
    /// 基本接口
    /// </summary>
    public interface YXbaseInterFace {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sendNews1">ref-int :delegate int (ref int,string t1,string t2);</param>
        void init(int type, Delegate sendNews1 = null);
        
        /// <summary>
        /// 退出
        /// </summary>
        void exit();
        
        /// <summary>
        /// 销毁
        /// </summary>
        void dispose();
        
        /// <summary>
        /// 运行
        /// </summary>
        void run();

        /// <summary>
        /// 渲染
        /// </summary>
        void paint(YXGraphics g);

        void paintVersion(YXGraphics g);
        void paintBefore(YXGraphics g);
        void paintEnd(YXGraphics g);
        bool paintUserDefined(YXGraphics g, int drawType);

        
        /// <summary>
        /// 转换为字符串
        /// </summary>
        string ToString();

        /// <summary>
        /// Serialization pair; setBytes takes a byte array in the form getBytes produces.
        /// </summary>
        byte[] getBytes();
        void setBytes(byte[] data);

        int getClassId();
        void setClassId(int classId);


        /// <summary>
        /// These names match Unity's MonoBehaviour messages, so a MonoBehaviour implementing this
        /// interface has them called by the engine: Update and LateUpdate once per frame,
        /// LateUpdate after every Update, and FixedUpdate on the fixed physics timestep.
        /// </summary>
        void Update();
        void LateUpdate();
        void FixedUpdate();
    }
}
