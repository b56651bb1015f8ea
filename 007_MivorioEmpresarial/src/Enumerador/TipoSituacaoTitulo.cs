/*
 * Seventeen statuses numbered 0 to 16 without gaps or duplicates, with Descontado at 0 as the
 * default. Casting an int outside 0 to 16 still yields a value, but one with no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoSituacaoTitulo
    {
        Descontado = 0,
        Endossado = 1,
        LucrosPerdas = 2,
        Cartorio = 3,
        Protestado = 4,
        Spc = 5,
        Serasa = 6,
        Sustado = 7,
        Baixado = 8,
        Cancelado = 9,
        ChequeDevolvido = 10,
        ProcedimentoCobrancaEfetuado = 11,
        PrimeiraCarta = 12,
        SegundaCarta = 13,
        Limpar = 14,
        EmExecucao = 15,
        LiquidacaoDesconto = 16
    }
}
