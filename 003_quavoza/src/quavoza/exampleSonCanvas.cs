/*
 * A YXCanvas subclass whose constructor and four overrides all do nothing.
 */
namespace quavoza
{
	// 控件管理类的子类（测试用）
	public class exampleSonCanvas : YXCanvas
	{
		public exampleSonCanvas()
		{
		}

		public override void init0()
		{

		}

		public override void init1()
		{
		}

		public override void paint(YXGraphics g)
		{
		}

		public override void run()
		{
		}
	}
}
