// Stand-in for the InControl input library: the game only imports its namespace.
namespace InControl { internal class Placeholder { } }
