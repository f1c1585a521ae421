/*
 * Lets a control switch its custom painting off and on.
 */
namespace Melnotro.Controls.Interfaces {
    internal interface IMelnotroCustomControl {
        void DisableCustomDraw();
        void EnableCustomDraw(); 
    }
}
