// Stand-in for the Rewired input asset: the scripts name its namespace and use nothing in it.
namespace Rewired { }
