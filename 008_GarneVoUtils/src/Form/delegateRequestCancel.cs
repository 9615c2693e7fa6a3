/*
 * Declares a parameterless callback signature used to signal a cancel request.
 */
namespace GarneVo.Utils.Form
{
    public delegate void delegateRequestCancel();
}
