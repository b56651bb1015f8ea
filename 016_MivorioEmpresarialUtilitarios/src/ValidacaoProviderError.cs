/*
 * Reports whether a form passes validation: each TextBox that BuscarControles.Buscar finds on the
 * stored form is checked against the stored ErrorProvider.
 */
using System.Linq;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Utilitarios
{
    public class ValidacaoProviderError
    {
        #region Construtores
        private readonly Form _frm;
        private readonly ErrorProvider _errorProvider;
        public ValidacaoProviderError(Form frm, ErrorProvider errorProvider)
        {
            _frm = frm;
            _errorProvider = errorProvider;
        }
        #endregion

        #region Validações
        public bool ValidarProvider()
        {
            // Any text box whose error message is not empty makes the result false.
            return !new BuscarControles().Buscar(_frm, typeof(TextBox)).ToList().Exists(x => _errorProvider.GetError(x) != string.Empty);
        }
        #endregion
    }
}
