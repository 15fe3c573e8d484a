namespace ScenarioManagerLibrary.CommonNamespace
{
    /// <summary>
    /// A pair that XmlSerializer can write and read (System.Tuple has no setters).
    /// </summary>
    public class Tuple<T1, T2>
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }

        public Tuple()
        {
        }

        public Tuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }
    }
}
