// Stand-in for CN Controls: SteeringControl only names the namespace CnControls. A namespace is seen
// from another assembly only through a type in it, so it holds one that nothing uses.
namespace CnControls {
	class NamespaceHolder { }
}
