// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredTypes, not the toolkit: ObscuredInt keeps its value XOR-ed with a
// per-value random key, so the plain number is not held in memory, and converts to and from int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : System.IEquatable<ObscuredInt>
    {
        static readonly System.Random keys = new System.Random();
        readonly int key, hidden;

        ObscuredInt(int value)
        {
            lock (keys) key = keys.Next(int.MinValue, int.MaxValue);
            hidden = value ^ key;
        }

        int Value { get { return hidden ^ key; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static bool operator ==(ObscuredInt a, ObscuredInt b) { return a.Value == b.Value; }
        public static bool operator !=(ObscuredInt a, ObscuredInt b) { return a.Value != b.Value; }
        public bool Equals(ObscuredInt other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
