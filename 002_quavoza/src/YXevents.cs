/*
 * Defers sprite visibility changes: setVisible queues an event and runEvent applies and removes
 * each one. It steps i back after each removal so the element shifted into slot i is not skipped.
 */
using UnityEngine;
using quavoza;
/// <summary>
/// 事件，由于unity编辑与主线程无法让编辑器操作同一个对象
/// 这里寻找一次，执行一次 
/// </summary>
public class YXevents  {
	public int eventType;
	public System.Object obj;
	public bool parameter;
	private YXevents(){}
	
	public static Vector allEvents = new Vector();
	//设置主角可见
	public static void setVisible(BrewGameSprite bs,bool visible)
	{
		if(bs == null)return;
		YXevents e1 = new YXevents();
		e1.obj = bs;
		e1.parameter = visible;
		e1.eventType = 0;
		allEvents.addElement(e1);
	}
	public static void runEvent()
	{
		for(int i=0;i<allEvents.size();i++)
		{
			YXevents e1 = (YXevents)allEvents.elementAt(i);
			
			if(e1.eventType == 0)
			{
				BrewGameSprite bs = (BrewGameSprite)e1.obj;
				if(bs != null)
					bs.setVisible(e1.parameter);
				
				allEvents.removeElementAt(i);i--;
			}
		}
	}
	
	
}
