// Stand-in for UnityEngine.Mathf members the core file lacks: Max over several ints.
namespace UnityEngine
{
    public static partial class Mathf
    {
        public static int Max(params int[] values)
        {
            if (values.Length == 0) return 0;
            int m = values[0];
            foreach (var v in values) if (v > m) m = v;
            return m;
        }
    }
}
