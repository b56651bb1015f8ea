/*
 * Builds one grouped tax row (CFOP, ICMS and ISS rates and values) for one line of a sales
 * invoice. That line is either a goods line (NotaFiscalItens) or a service line
 * (NotaFiscalServico), passed as dynamic. Invoice header, nature, payment form, branch and company
 * fields are copied for both kinds. ICMS, ST and FCP values come only from goods lines and ISS
 * only from service lines; the other kind gets zero. Accounting value is delegated to
 * CalcularValorContabilNotaVenda and CalcularValorContabil. The ISS value is rounded in the
 * database through the repositorio field.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public partial class BuscarTributarioServico
    {
        private DadosImpostoAgrupadoCfopAliquotaIcms PopularDadosImpostoAgrupadoCfopAliquotaIcms(NotaFiscal lancamento, dynamic item, List<NotaFiscalItens> itensValidos, List<NotaFiscalServico> servicosValidos, dynamic natureza, FormaPagamento formaPagamento, Filial filial, Empresa empresa, Material material, EntidadeClassificacao classificacao, AliquotaUfDifalFcp aliquotaUfDifalFcp, Entidade entidade, ConfiguracaoExportacaoContabil configuracao)
        {
            //Preenchimento de dados
            repositorio = new RepositorioBase();

            var dados = new DadosImpostoAgrupadoCfopAliquotaIcms();

            // item is dynamic, so the type test runs at runtime; a goods line whose nature does
            // not credit ICMS gets rate 0, as does every service line.
            dados.AliquotaIcms = (item is NotaFiscalItens && natureza.CreditaIcms) ? item.AliquotaIcms : 0;
            dados.AliquotaIss = (item is NotaFiscalServico) ? (decimal)item.AliquotaIss : 0.00m;
            dados.CodigoFilial = lancamento.CodigoFilial;
            dados.CodigoFilialMivorio = filial.CodigoFilialMivorio;
            dados.CodigoFormaPagamento = lancamento.CodigoFormaPagamento;
            dados.CodigoInternoFiscalBaseIcms = natureza.CodigoInternoFiscalBaseIcms;
            dados.CodigoInternoFiscalDifBaseIcmsValorContabil = natureza.CodigoInternoFiscalDifBaseIcmsValorContabil;
            dados.CodigoLancamento = lancamento.Codigo;
            dados.CodigoStatus = lancamento.Status;
            // A null return status becomes 0.
            dados.CodigoStatusNfeRetorno = lancamento.CodigoStatusNfeRetorno.GetValueOrDefault();
            dados.CodigoTabelaContabil = 0;
            dados.CodigoTabelaContabilAPrazo = 0;
            dados.CodigoTipoPagamento = (Entities.Faturamento.Enumeradores.TipoPagamento)formaPagamento.TipoPagamento;
            dados.CreditaIcms = natureza.CreditaIcms;
            dados.CreditaIcmsSt = natureza.CreditaIcmsSt;
            // The emission date is a precondition: .Value throws if the invoice has none.
            dados.DataEmissao = lancamento.DataEmissao.Value;
            dados.DescricaoCfop = item.DescricaoCfop;
            dados.DescricaoCfopCompleta = $"{item.DescricaoCfop}{natureza.DescricaoExtensaoContabil}".RetornarApenasTexto();
            dados.DescricaoExtensaoContabil = natureza.DescricaoExtensaoContabil;
            dados.DescricaoExtensaoContabilAVista = natureza.DescricaoExtensaoContabilVista;
            dados.DescricaoExtensaoContabilFormaPagamento = formaPagamento.DescricaoExtensaoContabilFormaPagamento;
            dados.NumeroTipoEmpresa = empresa.RamoAtividade;
            dados.NumeroTipoImpostoIntegrado = natureza.NumeroTipoImpostoIntegracao;
            dados.Servico = item is NotaFiscalServico;

            // FCP percentages need a non-service line and an existing UF DIFAL/FCP rate row;
            // otherwise both are 0.
            dados.PortentagemFcp = (!(item is NotaFiscalServico) && aliquotaUfDifalFcp != null) ? item.AliquotaFcp : 0.00m;
            dados.PortentagemFcpSt = (!(item is NotaFiscalServico) && aliquotaUfDifalFcp != null) ? item.AliquotaFcpSt : 0.00m;

            dados.ValorFcpIcms = (item is NotaFiscalItens) ? item.ValorFcpIcms : 0.00m;
            dados.ValorIsentas = (item is NotaFiscalItens) ? item.ValorIsentasIcms : 0.00m;
            dados.ValorOutras = (item is NotaFiscalItens) ? item.ValorOutrasIcms : 0.00m;
            dados.ValorBaseIcms = (item is NotaFiscalItens) ? item.ValorBaseIcms : 0.00m;

            dados.ValorBaseIss = (item is NotaFiscalServico) ? (decimal)item.ValorBaseCalculoIss : 0.00m;
            // Goods lines use the overload taking a flag, true when the nature credits ICMS ST or
            // the company is a transport company; service lines use the overload taking the export
            // configuration.
            dados.ValorContabil = (item is NotaFiscalItens) ? CalcularValorContabilNotaVenda(lancamento, item, itensValidos, servicosValidos, natureza.CreditaIcmsSt || empresa.RamoAtividade == RamoAtividade.Transportadora) : CalcularValorContabilNotaVenda(lancamento, item, itensValidos, servicosValidos, configuracao);
            dados.ValorContabilAntigo = (item is NotaFiscalItens) ? CalcularValorContabil(item, true) : CalcularValorContabil(item, 0.00m);
            dados.ValorFcpSt = (item is NotaFiscalItens) ? item.ValorFcpSt : 0.00m;
            dados.ValorIcms = (item is NotaFiscalItens) ? item.ValorIcms : 0.00m;
            dados.ValorIcmsRelativoFcpUfDestinatario = (item is NotaFiscalItens) ? item.ValorIcmsRelativoFcpUfDestinatario : 0.00m;
            // ST includes its adjustment, for example 10.00 + 1.50 gives 11.50.
            dados.ValorIcmsSt = (item is NotaFiscalItens) ? (item.ValorIcmsSt + item.ValorAjusteIcmsSt) : 0.00m;

            // Convert.ToString follows the current culture, so a comma separator is turned into a
            // dot for the SQL literal: 12,345 becomes SELECT dbo.ArredondamentoABNT(12.345,2).
            dados.ValorIss = (item is NotaFiscalServico) ? (decimal)repositorio.BuscarPorQuery<decimal>("SELECT dbo.ArredondamentoABNT(" + Convert.ToString(item.ValorIss).Replace(",", ".") + ",2)") : 0.00m;
            // Service lines carry item code 0.
            dados.CodigoItem = (item is NotaFiscalItens) ? item.CodigoItem : 0;

            return dados;
        }
    }
}
