/// <summary>
/// Pairs two request handlers with two reply callbacks. Each ret_ method passes its result code and
/// data to rd1 or rd2 when that callback is set, and does nothing otherwise.
/// </summary>
public class RPCDATA
{
  public delegate void ReceiveData1(int ret, object data);
  public ReceiveData1 rd1;
  /// 处理无参数请求
  public void handle_SendData1(object data)
  {
  }
  /// 收到请求数据返回
  public void ret_ReceiveData1(int ret, object data)
  {
    if (rd1 != null)
      rd1(ret, data);
  }
  public delegate void ReceiveData2(int ret, object data);
  public ReceiveData2 rd2;
  /// 处理无参数请求
  public void handle_SendData2(object data)
  {
  }
  /// 收到请求数据返回
  public void ret_ReceiveData2(int ret, object data)
  {
    if (rd2 != null)
      rd2(ret, data);
  }
}
