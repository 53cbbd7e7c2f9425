namespace Valdelio.Results
{
    /// <summary>
    /// A text key and its translation in one language.
    /// </summary>
    public class KV<K, V>
    {
        public K Key { get; set; }
        public V Translation { get; set; }

        public KV(K key, V translation)
        {
            Key = key;
            Translation = translation;
        }
    }
}
