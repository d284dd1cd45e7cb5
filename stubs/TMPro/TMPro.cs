// Stand-in for the TextMesh Pro library: the game only imports its namespace.
namespace TMPro { internal class Placeholder { } }
