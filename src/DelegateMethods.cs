/// <summary>
/// Void callback signatures taking either no argument or one argument of any type.
/// </summary>
public delegate void DelegateMethod();

public delegate void DelegateMethod<T>(T arg1);
