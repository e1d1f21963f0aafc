// Stand-in for Unity's UnityEngine.UI namespace, which a script names but does not use.
namespace UnityEngine.UI { static class Unused { } }
