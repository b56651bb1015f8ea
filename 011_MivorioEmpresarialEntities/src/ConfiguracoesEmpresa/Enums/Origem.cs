namespace Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Enums
{
    /// <summary>
    /// Origin code; the PDV stores 0, which has no member here.
    /// </summary>
    public enum Origem
    {
        /// <summary>
        /// Pdv salva 0 mas nunca pode desmarcar só se alterar o sql
        /// </summary>
        venda = 1,
    }
}
