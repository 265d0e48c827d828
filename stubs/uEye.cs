// Stands in for the camera SDK's namespaces that LensDriverForm names in its usings; the camera
// SDK cannot be had here and nothing of it is called.
namespace uEye.Defines { }
namespace uEye.Types { }
