/*
 * Builds one grouped ICMS tax record, per CFOP and rate, from an issued entry in the other-notes
 * set and one of its items. Both overloads copy identifiers, CFOP text and accounting settings
 * from the nature record, the payment form, the branch and the document type into a new
 * DadosImpostoAgrupadoCfopAliquotaIcms. They differ in how amounts are filled. The first derives
 * the ICMS base and value through CalcularValorBaseIcms and CalcularValorIcms. The second copies
 * the item's stored ICMS figures and adds Funrural, royalty and ISS data taken from the entity.
 * Each call returns a fresh object, and no state is shared between calls.
 */
#region [ REFERENCIAS ] 

using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Utilitarios;
using System.Collections.Generic;
using FormaPagamento = Mivorio.Empresarial.BD.Tabelas.FormaPagamento;

#endregion

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    public partial class BuscarTributarioServico
    {
        #region [ MÉTODOS PRIVADOS ]

        /// <summary>
        /// Popula os dados para o record servico.
        /// </summary>
        /// <param name="lancamento"></param>
        /// <param name="item"></param>
        /// <param name="formaPagamento"></param>
        /// <param name="filial"></param>
        /// <param name="tipoDocumento"></param>
        /// <returns></returns>
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularDadosImpostoAgrupadoCfopAliquotaIcms(OutrasNotasEmitidas lancamento, OutrasNotasItens item, NaturezaMaterial natureza,
            FormaPagamento formaPagamento, Filial filial, TipoDocumento tipoDocumento, Material material, EntidadeClassificacao classificacao, 
            AliquotaUfDifalFcp aliquotaUfDifalFcp, List<OutrasNotasItens> itensValidos, ConfiguracaoExportacaoContabil configuracao)
        {
            // Recomputes ICMS for this record instead of reading item.ValorIcms. ValorIcms is
            // CalcularValorIcms(item, true) plus the FCP share owed to the destination state, so a
            // computed 180.00 plus 20.00 gives 200.00. ICMS ST also adds its adjustment, so 100.00
            // plus 5.00 gives 105.00. ValorContabil comes from the overload that receives the
            // export configuration and the list of valid items. A null CodigoStatusNfeRetorno is
            // stored as 0. DataEmissao must hold a value, because reading .Value on an empty
            // nullable throws. TipoPagamento is cast straight to the billing enum, so its numeric
            // codes must match that enum.
            return new DadosImpostoAgrupadoCfopAliquotaIcms()
            {
                AliquotaIcms = item.AliquotaIcms,
                CodigoEmpresa = lancamento.CodigoEmpresa,
                CodigoFilial = lancamento.CodigoFilial,
                CodigoFilialMivorio = filial.CodigoFilialMivorio,
                CodigoInternoFiscalBaseIcms = natureza.CodigoInternoFiscalBaseIcms,
                CodigoInternoFiscalDifBaseIcmsValorContabil = natureza.CodigoInternoFiscalDifBaseIcmsValorContabil,
                CodigoLancamento = lancamento.Codigo,
                CodigoOperacao = tipoDocumento.CodigoOperacao,
                CodigoStatusNfeRetorno = lancamento.CodigoStatusNfeRetorno.GetValueOrDefault(), //Diferenciar retornadas
                CodigoTabelaContabil = natureza.CodigoTabelaContabil,
                CodigoTabelaContabilAPrazo = natureza.CodigoTabelaContabilAPrazo,
                CodigoTipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)formaPagamento.TipoPagamento,
                CreditaIcms = natureza.CreditaIcms,
                CreditaIcmsSt = natureza.CreditaIcmsSt,
                DataEmissao = lancamento.DataEmissao.Value,
                DescricaoCfop = item.DescricaoCfop,
                DescricaoCfopCompleta = (item.DescricaoCfop + natureza.DescricaoExtensaoContabil).RetornarApenasTexto(),
                DescricaoExtensaoContabil = natureza.DescricaoExtensaoContabil,
                DescricaoExtensaoContabilAVista = natureza.DescricaoExtensaoContabilVista,
                DescricaoExtensaoContabilFormaPagamento = formaPagamento.DescricaoExtensaoContabilFormaPagamento,
                NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao,
                PortentagemFcp = item.AliquotaFcp,
                PortentagemFcpSt = item.AliquotaFcpSt,
                ValorFcpIcms = item.ValorFcp,
                ValorBaseIcms = CalcularValorBaseIcms(item, true),
                ValorContabil = CalcularValorContabilIOutrasNotas(lancamento, item, itensValidos, configuracao),
                ValorFcpSt = item.ValorFcpSubstituicao,
                ValorIcms = CalcularValorIcms(item, true) + item.ValorIcmsRelativoFcpUfDestinatario,
                ValorIcmsSt = item.ValorIcmsSt + item.ValorAjusteIcmsSt,
                ValorIpi = item.ValorIpi,
                ValorTotal = item.ValorTotal,
                CodigoItem = item.CodigoItem
            };
        }

        /// <summary>
        /// Popula os dados para o record servico.
        /// </summary>
        /// <param name="lancamento"></param>
        /// <param name="item"></param>
        /// <param name="formaPagamento"></param>
        /// <param name="filial"></param>
        /// <param name="tipoDocumento"></param>
        /// <param name="entidade"></param>
        /// <returns></returns>
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularDadosImpostoAgrupadoCfopAliquotaIcms(OutrasNotasEmitidas lancamento, OutrasNotasItens item, NaturezaMaterial natureza,
            FormaPagamento formaPagamento, Filial filial, TipoDocumento tipoDocumento, Entidade entidade, ConfiguracaoExportacaoContabil configuracaoExportacaoContabil, Material material, EntidadeClassificacao classificacao, 
            AliquotaUfDifalFcp aliquotaUfDifalFcp, List<OutrasNotasItens> itensValidos)
        {
            // Takes ValorBaseIcms, ValorIcms and ValorAjusteIcms as stored on the item, with no
            // recalculation and no destination-state FCP added. ICMS ST still adds its adjustment.
            // ValorContabil is computed by the overload that receives the configuration's
            // WebServiceEntradaDescontaFunrural flag and the nature record, so that flag decides
            // whether Funrural changes the accounting value. ValorProdutos is the whole entry's
            // ValorMateriais, not this item's value, so it repeats on every item record of the
            // same entry. ValorIsentas is fixed at zero. The Funrural capital-quota percentage
            // comes from the entity passed in, and ContraNotaProdutor comes from the document
            // type.
            return new DadosImpostoAgrupadoCfopAliquotaIcms()
            {
                AliquotaIcms = item.AliquotaIcms,
                CodigoEmpresa = lancamento.CodigoEmpresa,
                CodigoFilial = lancamento.CodigoFilial,
                CodigoFilialMivorio = filial.CodigoFilialMivorio,
                CodigoInternoFiscalBaseIcms = natureza.CodigoInternoFiscalBaseIcms,
                CodigoInternoFiscalDifBaseIcmsValorContabil = natureza.CodigoInternoFiscalDifBaseIcmsValorContabil,
                CodigoLancamento = lancamento.Codigo,
                CodigoOperacao = tipoDocumento.CodigoOperacao,
                CodigoSituacaoTributariaIss = natureza.CodigoSituacaoTributariaIss,
                CodigoTabelaContabil = natureza.CodigoTabelaContabil,
                CodigoTabelaContabilAPrazo = natureza.CodigoTabelaContabilAPrazo,
                CodigoTipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)formaPagamento.TipoPagamento,
                ContraNotaProdutor = tipoDocumento.ContraNotaProdutor,
                CreditaIcms = natureza.CreditaIcms,
                CreditaIcmsSt = natureza.CreditaIcmsSt,
                DataEmissao = lancamento.DataEmissao.Value,
                DescricaoCfop = item.DescricaoCfop,
                DescricaoCfopCompleta = (item.DescricaoCfop + natureza.DescricaoExtensaoContabil).RetornarApenasTexto(),
                DescricaoExtensaoContabil = natureza.DescricaoExtensaoContabil,
                DescricaoExtensaoContabilAVista = natureza.DescricaoExtensaoContabilVista,
                DescricaoExtensaoContabilFormaPagamento = formaPagamento.DescricaoExtensaoContabilFormaPagamento,
                NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao,
                PorcentagemCotaCapitalFunrural = entidade.PorcentagemCotaCapitalFunrural,
                PortentagemFcp = item.AliquotaFcp,
                PortentagemFcpSt = item.AliquotaFcpSt,
                ValorBaseIcms = item.ValorBaseIcms,
                ValorContabil = CalcularValorContabilIOutrasNotas(lancamento, item, itensValidos, configuracaoExportacaoContabil.WebServiceEntradaDescontaFunrural, natureza),
                ValorFcpSt = item.ValorFcpSubstituicao,
                ValorFunrural = item.ValorFunrural,
                ValorFcpIcms = item.ValorFcp,
                ValorIcms = item.ValorIcms,
                ValorIcmsSt = item.ValorIcmsSt + item.ValorAjusteIcmsSt,
                ValorAjusteIcms = item.ValorAjusteIcms,
                ValorIsentas = 0.00M,
                ValorProdutos = lancamento.ValorMateriais,
                ValorRoyaltie = item.ValorRoyaltie,
                CodigoItem = item.CodigoItem
            };
        }

        #endregion
    }
}
