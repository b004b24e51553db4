// Stand-in for SimpleJSON and UnityEngine.UI.Extensions: src only names them in `using` lines.
namespace SimpleJSON { }
namespace UnityEngine.UI.Extensions { }
