namespace Assets.Plugins.Secure
{
    /// <summary>
    /// Holds a value that the game keeps apart from plain fields (experience, money, hit points).
    /// </summary>
    public class Secure<T>
    {
        public Secure(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
