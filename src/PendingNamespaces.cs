// Temporary: namespaces whose types the parts still have to bring (issue 6: Valdelio.Results; issue 9: the cloud SDK stand-in).
namespace Valdelio.Results { }
