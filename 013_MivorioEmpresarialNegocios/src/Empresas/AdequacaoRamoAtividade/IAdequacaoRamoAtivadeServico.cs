/*
 * Internal contract whose single method receives a Windows Forms Form.
 */
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Empresas.AdequacaoRamoAtividade;

internal interface IAdequacaoRamoAtivadeServico
{
    void Adequar(Form form);
}
