using System.Windows.Forms;

namespace Infra.XInfra.XKP.Pomocnicze
{
    /// <summary>
    /// Helpers for walking container controls.
    /// </summary>
    public static class ControlContainerAutomation
    {

        /// <summary>
        /// Znajduje aktywną kontrolkę kontenera.
        /// </summary>
        /// <param name="kontrolkakontenera">Przykładowa kontrolka , dla której zostanie znaleziona aktywna kontrolka kontenera</param>
        /// <returns>Aktywną kontrolka kontenera</returns>
        public static Control FindActiveControl(Control kontrolkakontenera)
        {
            Control _ActiveControl = kontrolkakontenera;
            do
            {
                // Each pass steps one level down through the active control of the nearest
                // container, stopping at a leaf or at the control that holds focus.
                Control _NextControl = _ActiveControl.GetContainerControl().ActiveControl;
                if (_NextControl == null)
                    break;
                _ActiveControl = _NextControl;

                if (_ActiveControl.Controls.Count < 1 || _ActiveControl.Focused)
                    break;
            }
            while (_ActiveControl.Controls.Count > 0);

            return _ActiveControl;
        }
    }
}
