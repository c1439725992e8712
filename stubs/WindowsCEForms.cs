// Stand-in for Microsoft.WindowsCE.Forms, the handheld's forms library: Trial names the namespace
// and uses nothing from it, so the namespace is all there is.
namespace Microsoft.WindowsCE.Forms
{
}
