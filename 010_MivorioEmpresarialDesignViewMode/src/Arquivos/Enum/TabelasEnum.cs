/*
 * Eight table identifiers numbered 0 to 7 in declaration order, from TBL_NOTAS_FATURAMENTO to
 * TBL_PDV.
 */
namespace Mivorio.Empresarial.Design.ViewModels.Arquivos.Enum
{
    public enum TabelasEnum
    {
        TBL_NOTAS_FATURAMENTO = 0,
        TBL_COMPRAS_NOTAFISCAL_ENTRADA = 1,
        TBL_NOTAS_EMITIDAS = 2,
        TBL_TRANSPORTES_CONHECIMENTO_FRETE = 3,
        TBL_FINANCEIRO_TITULOS_APAGAR = 4,
        TBL_FINANCEIRO_TITULOS_ARECEBER = 5,
        TBL_CONTABIL_PLANO_CONTAS = 6,
        TBL_PDV = 7,
    }
}
