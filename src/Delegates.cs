/// <summary>
/// Shared callback delegate types for no argument, one object and an object array, plus a no-op
/// method that fits DelegateWithoutParameters.
/// </summary>
public static class Delegates
{
    public static void EmptyMethod() { }
    public delegate void DelegateWithManyParameters(object[] objects);
    public delegate void DelegateWithoutParameters();
    public delegate void DelegateWithOneParameter(object o);
}
