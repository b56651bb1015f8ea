/*
 * Four kinds numbered 1 to 4; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoAcertoFinanceiroRecebimento
    {
        Adiantamento = 1,
        Recebimento = 2,
        ChequeRecebido = 3,
        TituloTerceiro = 4
    }
}
