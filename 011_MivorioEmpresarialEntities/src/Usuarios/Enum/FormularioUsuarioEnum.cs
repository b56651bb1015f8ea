/*
 * Names a single form code, 15; no other numbers are named here.
 */
namespace Mivorio.Empresarial.Entities.Usuarios.Enum
{
    public enum FormularioUsuarioEnum
    {
        frm_NotaFiscal_Entrada_Itens = 15
    }
}
