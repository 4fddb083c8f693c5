/// <summary>
/// 通用回调事件
/// </summary>
public delegate void Callback();
