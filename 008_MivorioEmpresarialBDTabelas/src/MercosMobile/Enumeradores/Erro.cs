/*
 * Names the error kinds an integration step can report, with implicit values from 0 in declaration
 * order.
 */
namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores
{
    public enum Erro
    {
        /// <summary>
        /// Being first, it is the value of a default Erro.
        /// </summary>
        NaoDocumentado,
        FaltaChavesDaApi,
        CategoriaFilhoSemPaiIntegrado,
        ProdutoNaoIntegrado,
        FormaPagamentoNaoVinculada,
        NotaFiscalNaoIntegrada,
        RastreioNaoIntegrado,
        CancelamentoNaoIntegrado,
        EntregaNaoIntegrada,
        ErroInternoApiOuDadosErrados
    }
}
