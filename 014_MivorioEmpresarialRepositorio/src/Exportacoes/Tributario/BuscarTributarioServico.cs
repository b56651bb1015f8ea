/*
 * Builds one grouped tax record for a single purchase-note item, taking fields from the note, the
 * item, its material nature, the payment form, the branch and the company. Most fields are copied
 * directly. The ICMS base, ICMS value and accounting value come from this class's calculation
 * helpers, which receive flags derived from the nature and the company's line of business. The
 * service keeps the database context it is constructed with.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Repositorio.Compras;
using Mivorio.Empresarial.Utilitarios;
using FormaPagamento = Mivorio.Empresarial.BD.Tabelas.FormaPagamento;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public partial class BuscarTributarioServico
    {
        /// <summary>
        /// Set once by the constructor and never reassigned afterwards.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private RepositorioBase repositorio;

        #region Construtor

        /// <summary>
        /// Stores the context exactly as it is passed in.
        /// </summary>
        public BuscarTributarioServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        #endregion

        /// <summary>
        /// Requires lancamento.DataEmissao to have a value, because casting a null nullable
        /// DateTime throws InvalidOperationException. The current ICMS fields are filled only when
        /// the nature credits ICMS. The "Antiga" ICMS fields are also filled when the company's
        /// line of business is MicroempresaMunicipal. For example, with CreditaIcms false in such a
        /// company, AliquotaIcms becomes zero while AliquotaIcmsAntiga keeps the item's rate. The
        /// accounting value uses a different flag, CreditaIcmsSt or MicroempresaMunicipal, and it
        /// also receives the other valid items, the withholding row and the entity.
        /// </summary>
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularDadosImpostoAgrupadoCfopAliquotaIcms(NotaCompra lancamento, NotaCompraItens item, NaturezaMaterial natureza, FormaPagamento formaPagamento, Filial filial, Empresa empresa, List<NotaCompraItens> itensValidos, NotaCompraItensRetido retido, Entidade entidade)
        {
            // A null FCP-ST percentage becomes zero. ValorIcmsSt adds the ST adjustment to the
            // item's ST value, so an ST value of 100 with an adjustment of 5 gives 105. The full
            // CFOP description joins the CFOP description and the extension text before passing
            // the result through RetornarApenasTexto.
            return new DadosImpostoAgrupadoCfopAliquotaIcms()
            {
                AliquotaIcms = natureza.CreditaIcms ? item.AliquotaIcms : decimal.Zero,
                AliquotaFcp = item.PorcentagemFcp,
                AliquotaFcpSt = item.PorcentagemFcpSt == null ? decimal.Zero : (decimal)item.PorcentagemFcpSt,
                AliquotaIcmsAntiga = natureza.CreditaIcms || empresa.RamoAtividade == Entities.Empresa.Enum.RamoAtividade.MicroempresaMunicipal ? item.AliquotaIcms : decimal.Zero,
                CodigoContaContabil = item.CodigoContaContabil,
                CodigoFilial = lancamento.CodigoFilial,
                CodigoFilialMivorio = filial.CodigoFilialMivorio,
                CodigoInternoFiscalBaseIcms = natureza.CodigoInternoFiscalBaseIcms,
                CodigoInternoFiscalDifBaseIcmsValorContabil = natureza.CodigoInternoFiscalDifBaseIcmsValorContabil,
                CodigoLancamento = lancamento.Codigo,
                CodigoSituacaoTributariaIss = natureza.CodigoSituacaoTributariaIss,
                CodigoTabelaContabil = natureza.CodigoTabelaContabil,
                CodigoTabelaContabilAPrazo = natureza.CodigoTabelaContabilAPrazo,
                CodigoTipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)formaPagamento.TipoPagamento,
                CreditaIcms = natureza.CreditaIcms,
                CreditaIcmsSt = natureza.CreditaIcmsSt,
                DataCadastro = lancamento.DataCadastro,
                DataEmissao = (DateTime)lancamento.DataEmissao,
                DescricaoCfop = item.DescricaoCfop,
                DescricaoCfopCompleta = UtilitarioTexto.RetornarApenasTexto(item.DescricaoCfop + natureza.DescricaoExtensaoContabil),
                DescricaoExtensaoContabil = natureza.DescricaoExtensaoContabil,
                DescricaoExtensaoContabilAVista = natureza.DescricaoExtensaoContabilVista,
                DescricaoExtensaoContabilFormaPagamento = formaPagamento.DescricaoExtensaoContabilFormaPagamento,
                IntegrarContabilidade = natureza.IntegrarContabilidade,
                NumeroDocumento = lancamento.NumeroDocumento,
                NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao,
                ValorBaseIcms = CalcularValorBaseIcms(item, natureza.CreditaIcms),
                ValorBaseIcmsAntigo = CalcularValorBaseIcmsAntigo(item, natureza.CreditaIcms || empresa.RamoAtividade == Entities.Empresa.Enum.RamoAtividade.MicroempresaMunicipal),
                ValorContabil = CalcularValorContabilNotaCompra(lancamento, item, itensValidos, natureza.CreditaIcmsSt || empresa.RamoAtividade == Entities.Empresa.Enum.RamoAtividade.MicroempresaMunicipal, retido, entidade),
                ValorFcpIcms = item.ValorFcpIcms,
                ValorFcpSt = item.ValorFcpSt,
                ValorIcms = CalcularValorIcms(item, natureza.CreditaIcms),
                ValorAjusteIcms = item.ValorAjusteIcms,
                ValorIcmsAntigo = CalcularValorIcmsAntigo(item, empresa.RamoAtividade, natureza.CreditaIcms),
                ValorIcmsSt = item.ValorIcmsSt + item.ValorAjusteIcmsSt,
                ValorIpi = item.ValorIpi,
                ValorTotal = item.ValorTotal,
            };
        }

    }
}
