using System;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Funcoes;
using Mivorio.Empresarial.DBO.Procedures;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Repositorio.Exceptions;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Fiscal.Enum;
using Mivorio.Empresarial.Entities.Cte.Enum;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Entities.Lote;
using Mivorio.Empresarial.Entities.Lote.Enum;
using Mivorio.Empresarial.Repositorio.Exportacoes.Lancamentos;
using Mivorio.Empresarial.Entities.Inventario;
using System.Linq.Expressions;
using System.Data.OleDb;
using Mivorio.Empresarial.BD.Tabelas.Empresa;
using Mivorio.Empresarial.Entities.Fatura.Enum;
using Mivorio.Empresarial.BD.Tabelas.Cheques;
using Mivorio.Empresarial.BD.Tabelas.Envolvidos;
using Mivorio.Empresarial.BD.Tabelas.Fatura;
using Mivorio.Empresarial.BD.Tabelas.Fiscal;
using Mivorio.Bibliotecas.TextoAcentos;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Contratos;
using Mivorio.Empresarial.BD.Tabelas.Pedidos;
using Mivorio.Bibliotecas;
using Mivorio.Empresarial.Servicos.STA.NotaFiscais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Utilitarios.Exceptions;
using Mivorio.Bibliotecas.ErroAvisos;
using Mivorio.Empresarial.Bibliotecas.WebService.PafEcfServico;
using Mivorio.Empresarial.BD.Tabelas.Usuario;
using Mivorio.Empresarial.BD.Tabelas.Configuracoes;
using Mivorio.Empresarial.BD.Tabelas.Encerramento;
using Mivorio.Empresarial.IntegracaoSyn;
using System.Globalization;
using Mivorio.Empresarial.Entities.Exportacoes;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.BD.Tabelas.Patrimonios;
using Mivorio.Empresarial.BD.Tabelas.Producoes;
using Mivorio.Empresarial.Entities.Contabil.Enum;
using static System.Threading.Tasks.Task;
using Mivorio.Empresarial.Entities.Exportacoes.Fiscal;
using Mivorio.Empresarial.BD.Tabelas.Contabil.Miscelanea;
using Mivorio.Empresarial.BD.Tabelas.Agregado;
using Mivorio.Empresarial.BD.Tabelas.Contabil;
using Mivorio.Empresarial.BD.Tabelas.Cotas;
using Mivorio.Empresarial.BD.Tabelas.Tef;
using Mivorio.Empresarial.Entities.Corporativo.Enum;
using Mivorio.Empresarial.Entities.Corporativo;
using Mivorio.Empresarial.DBO.Funcoes.Base;
using Mivorio.Empresarial.Bibliotecas.Erros;
using Mivorio.Empresarial.Entities.Fiscal;
using Mivorio.Empresarial.Entities.Arquivo.Enum;
using Mivorio.Empresarial.Entities.Recibo;
using Mivorio.Empresarial.BD.Interfaces;
using Mivorio.Empresarial.BD.Tabelas.Historicos;
using Mivorio.Empresarial.Conexao;
using System.Transactions;
using Mivorio.Empresarial.Entities.Arquivo;
using Mivorio.Empresarial.Entities.CartaCorrecao;
using Mivorio.Empresarial.Conexao.Instancias.Fbird;
using Mivorio.Empresarial.Entities.Fatura;
using Mivorio.Empresarial.Bibliotecas.Debug;
using Mivorio.IntegracaoSyn.Entidades;
using Mivorio.Empresarial.Entities.IntegracaoSynEntitie.Enum;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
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
            // NotaFiscalItens, the goods type, so it is not true for service lines. ValorContabil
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
                CodigoTipoPagamento = formaPagamento.TipoPagamento,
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
                NumeroTipoEmpresa = Convert.ToInt32(empresa.RamoAtividade),
                NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao,
                Servico = item is NotaFiscalItens,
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
