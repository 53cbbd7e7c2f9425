// Temporary: namespaces whose types the parts still have to bring (issue 6: Valdelio.Results; issue 9: the cloud SDK stand-in).
namespace Microsoft.Azure.Devices.Client { }
namespace Microsoft.Azure.Devices.Client.Exceptions { }
namespace Microsoft.Azure.Devices.Provisioning.Client { }
namespace Microsoft.Azure.Devices.Provisioning.Client.Transport { }
namespace Microsoft.Azure.Devices.Shared { }
