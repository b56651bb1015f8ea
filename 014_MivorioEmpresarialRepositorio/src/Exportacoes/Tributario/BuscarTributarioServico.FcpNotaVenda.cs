using System;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Utilitarios;
using System.Linq.Expressions;
using System.Data.OleDb;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using System.Globalization;
using Mivorio.Empresarial.Entities.Exportacoes;
using Mivorio.Empresarial.Entities.Configuracoes;
using static System.Threading.Tasks.Task;
using System.Transactions;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public partial class BuscarTributarioServico
    {
        /// <summary>
        /// Builds one grouped tax record from a single invoice line. The line arrives as dynamic
        /// and is either NotaFiscalItens (goods) or NotaFiscalServico (service); every field checks
        /// the runtime type, so goods-only values come out as zero for services and ISS values come
        /// out as zero for goods. Member access on dynamic is resolved at runtime, so a line of any
        /// other type fails only when a missing member is read, not at compile time. Only filial,
        /// formaPagamento, empresa, natureza and item are read without a null check;
        /// aliquotaUfDifalFcp may be null, and then both FCP percentages are zero.
        /// </summary>
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularDadosImpostoAgrupadoCfopAliquotaFcp(NotaFiscal lancamento, dynamic item, dynamic natureza,
            FormaPagamento formaPagamento, Filial filial, Empresa empresa, Material material,
            EntidadeClassificacao classificacao, AliquotaUfDifalFcp aliquotaUfDifalFcp)
        {
            // Replaces the repositorio field on every call, because the ISS rounding below runs a
            // database query through it.
            this.repositorio = new RepositorioBase();

            // ICMS rate is kept only when the operation nature credits ICMS; the FCP rate and the
            // ICMS base and value are copied whether or not it credits. Servico is true for
            // NotaFiscalServico lines only, as in the ICMS record. ValorContabil
            // passes the ST flag as true when the nature credits ICMS-ST or the company's
            // RamoAtividade is Pessoal, while ValorContabilAntigo always passes true for goods, so
            // the two can differ. ICMS-ST adds the line's ST value to its ST adjustment, e.g.
            // 12.50 + 1.30 gives 13.80. ISS is rounded to two places by the database function
            // dbo.ArredondamentoABNT; the value goes into the SQL text with invariant culture so
            // the decimal separator is always a dot whatever the thread culture is, e.g. 45.675 is
            // sent as "45.675". DataEmissao reads .Value, so a line whose invoice has no issue
            // date throws InvalidOperationException. A null NFe return status is stored as 0.
            var dadosImpostoAgrupadoCfopAliquota = new DadosImpostoAgrupadoCfopAliquotaIcms
            {
                AliquotaFcp = item is NotaFiscalItens ? item.AliquotaFcp : 0,
                AliquotaIcms = (item is NotaFiscalItens && natureza.CreditaIcms) ? item.AliquotaIcms : 0,
                AliquotaIss = item is NotaFiscalServico ? (decimal)item.AliquotaIss : 0.00M,
                CodigoFilial = lancamento.CodigoFilial,
                CodigoFilialMivorio = filial.CodigoFilialMivorio,
                CodigoFormaPagamento = lancamento.CodigoFormaPagamento,
                CodigoInternoFiscalBaseIcms = natureza.CodigoInternoFiscalBaseIcms,
                CodigoInternoFiscalDifBaseIcmsValorContabil = natureza.CodigoInternoFiscalDifBaseIcmsValorContabil,
                CodigoLancamento = lancamento.Codigo,
                CodigoStatus = lancamento.Status,
                CodigoStatusNfeRetorno = lancamento.CodigoStatusNfeRetorno ?? 0,
                CodigoTabelaContabil = 0,
                CodigoTabelaContabilAPrazo = 0,
                CodigoTipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)formaPagamento.TipoPagamento,
                CodigoSituacaoTributaria = item is NotaFiscalItens ? item.CodigoSituacaoTributaria : 0,
                CreditaIcms = natureza.CreditaIcms,
                CreditaIcmsSt = natureza.CreditaIcmsSt,
                DataEmissao = lancamento.DataEmissao.Value,
                DescricaoCfop = item.DescricaoCfop,
                DescricaoCfopCompleta = $"{item.DescricaoCfop}{natureza.DescricaoExtensaoContabil}".RetornarApenasTexto(),
                DescricaoExtensaoContabil = natureza.DescricaoExtensaoContabil,
                DescricaoExtensaoContabilAVista = natureza.DescricaoExtensaoContabilVista,
                DescricaoExtensaoContabilFormaPagamento =
                formaPagamento.DescricaoExtensaoContabilFormaPagamento,
                NumeroTipoEmpresa = empresa.RamoAtividade,
                NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao,
                Servico = item is NotaFiscalServico,
                ValorBaseIcms = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorBaseIcms : 0.00M,
                ValorBaseIss = item is NotaFiscalServico ? (decimal)item.ValorBaseCalculoIss : 0.00M,
                ValorContabil = item is NotaFiscalItens ? CalcularValorContabil(item, natureza.CreditaIcmsSt || empresa.RamoAtividade == RamoAtividade.Pessoal) : CalcularValorContabil(item),
                ValorContabilAntigo = item is NotaFiscalItens ? CalcularValorContabil(item, true) : CalcularValorContabil(item),
                ValorFcp = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorFcpIcms : 0.00M,
                ValorFcpIcms = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorFcpIcms : 0.00M,
                ValorIcms = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorIcms : 0.00M,
                ValorIcmsRelativoFcpUfDestinatario = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorIcmsRelativoFcpUfDestinatario : 0.00M,
                ValorIcmsSt = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorIcmsSt + ((NotaFiscalItens)item).ValorAjusteIcmsSt : 0.00M,
                ValorIss = item is NotaFiscalServico ? Convert.ToDecimal(repositorio.BuscarPorQuery<decimal>("SELECT dbo.ArredondamentoABNT(" + ((decimal)Convert.ToDecimal(item.ValorIss)).ToString(CultureInfo.InvariantCulture) + ",2)")) : 0.00M,
                CodigoItem = item is NotaFiscalItens ? item.CodigoItem : 0,
                PortentagemFcp = !(item is NotaFiscalServico) && aliquotaUfDifalFcp != null ? item.AliquotaFcp : 0.00M,
                PortentagemFcpSt = !(item is NotaFiscalServico) && aliquotaUfDifalFcp != null ? item.AliquotaFcpSt : 0.00M,
                ValorFcpSt = item is NotaFiscalItens ? ((NotaFiscalItens)item).ValorFcpSt : 0.00M,
            };

            return dadosImpostoAgrupadoCfopAliquota;
        }
    }
}
