/*
 * Queues callbacks with their payloads in two parallel lists kept at equal length and runs them in
 * FIFO order. Type 0 drains the whole queue on each runMessage, type 1 runs one entry per call,
 * and any other type runs none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



/// <summary>
/// 这是个消息队列,没想到吧
/// </summary>
public class YXMessage {

	private int type;

	private List<Action<System.Object>> Messages =new List<Action<System.Object>>();
	private List<System.Object> MessageBody =new List<System.Object>();
	
	public YXMessage(int type=0)
	{
		this.type = type;
	}

	/// <summary>
	/// 添加消息
	/// </summary>
	public void addMessage(Action<System.Object> mesType,System.Object mesBody)
	{
		Messages.Add(mesType);
		MessageBody.Add(mesBody);
	}

	public void runMessage()
	{
		if(type ==0)
		while(Messages.Count>0)
		{
			runMessage1();
		}
		else if(type ==1)
		{
			if(Messages.Count>0)
			{
				runMessage1();
			}
		}
	}
	private void runMessage1()
	{
		System.Object bodyData = MessageBody[0];
		Messages[0](bodyData);
		Messages.RemoveAt(0);
		MessageBody.RemoveAt(0);
	}
	

	
}
