/*
 * Merges several tax entries into one combined entry for export. Fields that identify or describe
 * an entry, such as rates, codes, dates, descriptions, flags and the item code, are copied from
 * the first entry in the list. Monetary amounts are added up across all entries. The method does
 * not check that the entries agree on the copied fields, so any values that differ after the first
 * entry are dropped; the caller decides which entries belong together. ValorProdutos is the one
 * amount taken from the first entry instead of being summed.
 */
namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    using System.Collections.Generic;
    using System.Linq;

    using Mivorio.Empresarial.Entities.Exportacoes.Tributario;

    public partial class BuscarTributarioServico
    {
        /// <summary>
        /// The lancamentos list must hold at least one element. On an empty list, FirstOrDefault
        /// returns the type's default, and reading a property from that fails if the type is a
        /// class. A null list makes the LINQ calls throw ArgumentNullException. The list is only
        /// read and is not changed; the result is a newly built object.
        /// </summary>
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularAgrupado(List<DadosImpostoAgrupadoCfopAliquotaIcms> lancamentos)
        {
            // List order decides every copied field, so reordering the input can change the result
            // even when the sums stay the same. For example, take two entries with ValorIcms 10
            // and 5, ValorProdutos 100 and 40, and AliquotaIcms 18 and 12. They produce ValorIcms
            // 15, ValorProdutos 100 and AliquotaIcms 18. Swapping the two entries gives
            // ValorProdutos 40 and AliquotaIcms 12 instead.
            return new DadosImpostoAgrupadoCfopAliquotaIcms
            {
                AliquotaIcms = lancamentos.FirstOrDefault().AliquotaIcms,
                AliquotaIcmsAntiga = lancamentos.FirstOrDefault().AliquotaIcmsAntiga,
                AliquotaFcp = lancamentos.FirstOrDefault().AliquotaFcp,
                AliquotaFcpSt = lancamentos.FirstOrDefault().AliquotaFcpSt,
                AliquotaIss = lancamentos.FirstOrDefault().AliquotaIss,
                CodigoContaContabil = lancamentos.FirstOrDefault().CodigoContaContabil,
                CodigoEmpresa = lancamentos.FirstOrDefault().CodigoEmpresa,
                CodigoFilial = lancamentos.FirstOrDefault().CodigoFilial,
                CodigoFilialMivorio = lancamentos.FirstOrDefault().CodigoFilialMivorio,
                CodigoFormaPagamento = lancamentos.FirstOrDefault().CodigoFormaPagamento,
                CodigoInternoFiscalBaseIcms = lancamentos.FirstOrDefault().CodigoInternoFiscalBaseIcms,
                CodigoInternoFiscalDifBaseIcmsValorContabil = lancamentos.FirstOrDefault().CodigoInternoFiscalDifBaseIcmsValorContabil,
                CodigoLancamento = lancamentos.FirstOrDefault().CodigoLancamento,
                CodigoOperacao = lancamentos.FirstOrDefault().CodigoOperacao,
                CodigoSituacaoTributariaIss = lancamentos.FirstOrDefault().CodigoSituacaoTributariaIss,
                CodigoStatus = lancamentos.FirstOrDefault().CodigoStatus,
                CodigoStatusNfeRetorno = lancamentos.FirstOrDefault().CodigoStatusNfeRetorno,
                CodigoTabelaContabil = lancamentos.FirstOrDefault().CodigoTabelaContabil,
                CodigoTabelaContabilAPrazo = lancamentos.FirstOrDefault().CodigoTabelaContabilAPrazo,
                CodigoTipoPagamento = lancamentos.FirstOrDefault().CodigoTipoPagamento,
                CodigoSituacaoTributaria = lancamentos.FirstOrDefault().CodigoSituacaoTributaria,
                ContraNotaProdutor = lancamentos.FirstOrDefault().ContraNotaProdutor,
                CreditaIcms = lancamentos.FirstOrDefault().CreditaIcms,
                CreditaIcmsSt = lancamentos.FirstOrDefault().CreditaIcmsSt,
                DataCadastro = lancamentos.FirstOrDefault().DataCadastro,
                DataEmissao = lancamentos.FirstOrDefault().DataEmissao,
                DescricaoCfop = lancamentos.FirstOrDefault().DescricaoCfop,
                DescricaoCfopCompleta = lancamentos.FirstOrDefault().DescricaoCfopCompleta,
                DescricaoExtensaoContabil = lancamentos.FirstOrDefault().DescricaoExtensaoContabil,
                DescricaoExtensaoContabilAVista = lancamentos.FirstOrDefault().DescricaoExtensaoContabilAVista,
                DescricaoExtensaoContabilFormaPagamento = lancamentos.FirstOrDefault().DescricaoExtensaoContabilFormaPagamento,
                IntegrarContabilidade = lancamentos.FirstOrDefault().IntegrarContabilidade,
                NumeroDocumento = lancamentos.FirstOrDefault().NumeroDocumento,
                NumeroTipoEmpresa = lancamentos.FirstOrDefault().NumeroTipoEmpresa,
                NumeroTipoImpostoIntegrado = lancamentos.FirstOrDefault().NumeroTipoImpostoIntegrado,
                PorcentagemCotaCapitalFunrural = lancamentos.FirstOrDefault().PorcentagemCotaCapitalFunrural,
                PortentagemFcp = lancamentos.FirstOrDefault().PortentagemFcp,
                PortentagemFcpSt = lancamentos.FirstOrDefault().PortentagemFcpSt,
                Servico = lancamentos.FirstOrDefault().Servico,
                ValorBaseIcms = lancamentos.Sum(y => y.ValorBaseIcms),
                ValorBaseIcmsAntigo = lancamentos.Sum(y => y.ValorBaseIcmsAntigo),
                ValorBaseIss = lancamentos.Sum(y => y.ValorBaseIss),
                ValorContabil = lancamentos.Sum(y => y.ValorContabil),
                ValorContabilAntigo = lancamentos.Sum(y => y.ValorContabilAntigo),
                ValorFcpIcms = lancamentos.Sum(y => y.ValorFcpIcms),
                ValorFcp = lancamentos.Sum(y => y.ValorFcp),
                ValorFcpSt = lancamentos.Sum(y => y.ValorFcpSt),
                ValorFunrural = lancamentos.Sum(y => y.ValorFunrural),
                ValorIcms = lancamentos.Sum(y => y.ValorIcms),
                ValorAjusteIcms = lancamentos.Sum(y => y.ValorAjusteIcms),
                ValorIcmsAntigo = lancamentos.Sum(y => y.ValorIcmsAntigo),
                ValorIcmsRelativoFcpUfDestinatario = lancamentos.Sum(y => y.ValorIcmsRelativoFcpUfDestinatario),
                ValorIcmsSt = lancamentos.Sum(y => y.ValorIcmsSt),
                ValorIpi = lancamentos.Sum(y => y.ValorIpi),
                ValorIsentas = lancamentos.Sum(y => y.ValorIsentas),
                ValorOutras = lancamentos.Sum(y => y.ValorOutras),
                ValorIss = lancamentos.Sum(y => y.ValorIss),
                ValorProdutos = lancamentos.FirstOrDefault().ValorProdutos,
                ValorRoyaltie = lancamentos.Sum(y => y.ValorRoyaltie),
                ValorTotal = lancamentos.Sum(y => y.ValorTotal),
                CodigoItem = lancamentos.FirstOrDefault().CodigoItem
            };
        }
    }
}
