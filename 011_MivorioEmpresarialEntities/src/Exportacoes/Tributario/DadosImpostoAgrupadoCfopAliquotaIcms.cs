/*
 * Carries one tax summary row grouped by CFOP and ICMS rate, with company, branch, operation and
 * accounting-table identifiers. It also has flags for ICMS credit, service and producer
 * counter-note, and the ICMS, ICMS-ST, FCP, IPI, ISS, Funrural and accounting amounts. Several
 * amounts come paired with an Antigo or Antiga counterpart that keeps a prior rate, base, ICMS or
 * accounting value beside the current one. The class does no calculation, so every value,
 * including the pairs, must be filled by whoever builds it.
 */
using System;
using System.Security.AccessControl;

using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Entities.Exportacoes.Tributario
{
    public class DadosImpostoAgrupadoCfopAliquotaIcms
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public int CodigoInternoFiscalBaseIcms { get; set; }
        public int CodigoInternoFiscalDifBaseIcmsValorContabil { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoStatusNfeRetorno { get; set; }
        public int NumeroTipoImpostoIntegrado { get; set; }
        public bool ContraNotaProdutor { get; set; }
        public bool CreditaIcms { get; set; }
        public bool CreditaIcmsSt { get; set; }
        public bool Servico { get; set; }
        /// <summary>
        /// Both dates are non-nullable and read as DateTime.MinValue when never set.
        /// </summary>
        public DateTime DataCadastro { get; set; }
        public DateTime DataEmissao { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal AliquotaFcp { get; set; }
        public decimal AliquotaFcpSt { get; set; }
        public decimal AliquotaIcmsAntiga { get; set; }
        public decimal AliquotaIss { get; set; }
        public decimal PorcentagemCotaCapitalFunrural { get; set; }
        /// <summary>
        /// These percentages are separate from AliquotaFcp and AliquotaFcpSt. Nothing here keeps
        /// the two pairs equal, so each pair has to be set on its own.
        /// </summary>
        public decimal PortentagemFcp { get; set; }
        public decimal PortentagemFcpSt { get; set; }
        public decimal ValorBaseIcms { get; set; }
        public decimal ValorBaseIcmsAntigo { get; set; }
        public decimal ValorBaseIss { get; set; }
        public decimal ValorContabil { get; set; }
        public decimal ValorContabilAntigo { get; set; }
        public decimal ValorFcpIcms { get; set; }
        public decimal ValorFcpSt { get; set; }
        public decimal ValorFunrural { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorAjusteIcms { get; set; }
        public decimal ValorIcmsAntigo { get; set; }
        public decimal ValorIcmsRelativoFcpUfDestinatario { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorIsentas { get; set; }
        public decimal ValorOutras { get; set; }
        public decimal ValorIss { get; set; }
        public decimal ValorProdutos { get; set; }
        public decimal ValorRoyaltie { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorFcp { get; set; }
        /// <summary>
        /// These nullable codes start as null, while the plain int codes above start at 0. This
        /// lets an absent account or table be told apart from a real code 0.
        /// </summary>
        public int? CodigoContaContabil { get; set; }
        /// <summary>
        /// The general tax situation code is a string, while the ISS one below is a nullable int.
        /// The two cannot be compared without converting one of them.
        /// </summary>
        public string CodigoSituacaoTributaria { get; set; }
        public int? CodigoFilialMivorio { get; set; }
        public int? CodigoSituacaoTributariaIss { get; set; }
        public int? CodigoTabelaContabil { get; set; }
        public int? CodigoTabelaContabilAPrazo { get; set; }
        /// <summary>
        /// When these enum fields are not set they hold the member whose value is 0.
        /// </summary>
        public RamoAtividade NumeroTipoEmpresa { get; set; }
        public EStatusLancamento CodigoStatus { get; set; }
        public string DescricaoCfop { get; set; }
        public string DescricaoCfopCompleta { get; set; }
        public string DescricaoExtensaoContabil { get; set; }
        public string DescricaoExtensaoContabilAVista { get; set; }
        public string DescricaoExtensaoContabilFormaPagamento { get; set; }
        public string NumeroDocumento { get; set; }
        public TipoPagamento CodigoTipoPagamento { get; set; }
        public int CodigoItem { get; set; }
        /// <summary>
        /// Starts as false, the same as the bool default, so rows are only marked for accounting
        /// integration when this is set explicitly.
        /// </summary>
        public bool IntegrarContabilidade { get; set; } = false;
    }
}
