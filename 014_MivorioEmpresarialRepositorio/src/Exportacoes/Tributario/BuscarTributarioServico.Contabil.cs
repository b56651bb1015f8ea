using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    public partial class BuscarTributarioServico
    {
        #region DadosLctoFisEntValorIss

        /// <summary>
        /// Carrega o dados do LctoFisEntrada ValorIss.
        /// </summary>
        /// <param name="lancamentos">Lançamentos.</param>
        /// <param name="listaServicos">Lista de serviços.</param>
        /// <param name="natureza">Natureza.</param>
        /// <param name="codigoCampo">Codigo do campo.</param>
        /// <returns>Retorna um objeto DadosLactoFisEntValorIss.</returns>
        private DadosLactoFisEntValorIss PopularBuscarDadosLactoFisEntradaValorIss(NotaCompra lancamentos, ServicoListaServico listaServicos, NaturezaMaterial natureza, int codigoCampo)
        {
            return new DadosLactoFisEntValorIss
            {
                ChaveLctoFisEnt = lancamentos.CodigoChaveMivorioTributario.Value,
                CodigoCampo = codigoCampo,
                Valor = listaServicos.DescricaoCodigoAtividade,
                IntegrarContabilidade = natureza.IntegrarContabilidade
            };
        }

        #endregion

        #region CalcularValorContabil

        /// <summary>
        /// Calcula o valor contábil da nota de compra.
        /// </summary>
        /// <param name="notaCompra">Nota de compra.</param>
        /// <param name="item">Item da nota de compra.</param>
        /// <param name="itensValidos">Itens validos.</param>
        /// <param name="validacao">Validacao.</param>
        /// <param name="retido">Retido.</param>
        /// <param name="entidade">Entidade.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorContabilNotaCompra(NotaCompra notaCompra, NotaCompraItens item, List<NotaCompraItens> itensValidos, Boolean validacao, NotaCompraItensRetido retido, Entidade entidade)
        {
            // Shares are read by position, so item must be in itensValidos and its index there
            // picks its share.
            int indice = itensValidos.FindIndex(x => x.CodigoId == item.CodigoId);
            var valores = itensValidos.Select(x => x.ValorTotal);
            // Each charge is spread in proportion to the item totals. For example, freight 10.00
            // over items of 100.00 and 300.00 gives 2.50 and 7.50.
            var outrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorOutras, valores, true, 2, false);
            var fretes = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorFrete, valores, true, 2, false);
            var descontos = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorDesconto, valores, true, 2, false);
            var outrosSeguros = UtilitarioTexto.DistribuirProporcionalmente(notaCompra.ValorSeguro, valores, true, 2, false);

            // These writes overwrite the item's fields with its share of the note-level values.
            // They must happen before CalcularValorContabil, which reads them.
            item.ValorOutras = outrasDespesas[indice];
            item.ValorFreteNf = fretes[indice];
            item.ValorDesconto = descontos[indice];
            item.ValorSeguro = outrosSeguros[indice];
            // Retentions are deducted only when both entity flags are set and a retention row
            // exists. The deduction is the sum of INSS, ISSQN, IRRF, PIS, COFINS and CSLL.
            var valorRetido = entidade.DescontarRetencaoTotalNota && entidade.DescontarRetencaoFornecedorTotalNota && retido != null ? retido.ValorInss + retido.ValorIssQn + retido.ValorIrrf + retido.ValorPis + retido.ValorCofins + retido.ValorCsll : 0.00M;

            return CalcularValorContabil(item, validacao, valorRetido);
        }

        /// <summary>
        /// Calcula o valor contábil do item da nota de venda.
        /// </summary>
        /// <param name="notaFiscal">Nota fiscal.</param>
        /// <param name="item">Item da nota fiscal.</param>
        /// <param name="itensValidos">Itens validos.</param>
        /// <param name="servicosValidos">Serviços validos.</param>
        /// <param name="validacao">Validacao.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorContabilNotaVenda(NotaFiscal notaFiscal, NotaFiscalItens item, List<NotaFiscalItens> itensValidos, List<NotaFiscalServico> servicosValidos, Boolean validacao)
        {
            // The discount is spread over items and services together, while freight, other costs
            // and insurance go to items only. Reordering this concatenation would shift every
            // index.
            var valoresDesconto = itensValidos.Select(x => x.ValorTotal).Concat(servicosValidos.Select(x => x.ValorTotal));
            var indice = itensValidos.FindIndex(x => x.Codigo == item.Codigo);

            // O desconto tem base o valor dos itens e dos serviços.
            var valores = itensValidos.Select(x => x.ValorTotal);
            var outrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorOutras, valores, true, 2, false);
            var fretes = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorFrete, valores, true, 2, false);
            var descontos = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorDesconto, valoresDesconto, true, 2, false);
            var outrosSeguros = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorSeguro, valores, true, 2, false);

            item.ValorOutras = outrasDespesas[indice];
            // ValorFrete here holds the spread share of the note freight.
            item.ValorFrete = fretes[indice];
            item.ValorDesconto = descontos[indice];
            item.ValorSeguro = outrosSeguros[indice];

            return CalcularValorContabil(item, validacao);
        }

        /// <summary>
        /// Calcula o valor contábil do serviço da nota de venda.
        /// </summary>
        /// <param name="notaFiscal">Nota fiscal.</param>
        /// <param name="servico">Serviço da nota fiscal.</param>
        /// <param name="itensValidos">Itens validos.</param>
        /// <param name="servicosValidos">Serviços validos.</param>
        /// <param name="configuracao">Configuração da exportação contábil.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorContabilNotaVenda(NotaFiscal notaFiscal, NotaFiscalServico servico, List<NotaFiscalItens> itensValidos, List<NotaFiscalServico> servicosValidos, ConfiguracaoExportacaoContabil configuracao)
        {
            var valoresDesconto = itensValidos.Select(x => x.ValorTotal).Concat(servicosValidos.Select(x => x.ValorTotal));
            // Shares come back in the order of valoresDesconto, with all items first and then
            // services, so a service's share sits after every item. Offsetting by
            // itensValidos.Count keeps the index aligned with that order.
            var indice = servicosValidos.FindIndex(x => x.CodigoId == servico.CodigoId) + itensValidos.Count;

            // O desconto tem base o valor dos itens e dos serviços.
            var descontos = UtilitarioTexto.DistribuirProporcionalmente(notaFiscal.ValorDesconto, valoresDesconto, true, 2, false);

            // Only the discount is spread to services. Other charges stay on items.
            servico.ValorDesconto = descontos[indice];

            // Retentions are subtracted only when ExportarNfseValorTotal is zero. Otherwise the
            // service keeps its full value minus discounts and other retentions.
            var valorRetido = configuracao.ExportarNfseValorTotal == 0 ? servico.ValorDescontoRetencoes : 0.00M;

            return CalcularValorContabil(servico, valorRetido);
        }

        /// <summary>
        /// Calcular o valor contabil de outras notas.
        /// </summary>
        /// <param name="outrasNotas">Outras notas.</param>
        /// <param name="item">Item das outras notas.</param>
        /// <param name="itensValidos">Itens válidos.</param>
        /// <param name="validacao">Validacao.</param>
        /// <param name="natureza">Natureza.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorContabilIOutrasNotas(OutrasNotasEmitidas outrasNotas, OutrasNotasItens item, List<OutrasNotasItens> itensValidos, Boolean validacao, NaturezaMaterial natureza)
        {
            int indice = itensValidos.FindIndex(x => x.Codigo == item.Codigo);
            var valores = itensValidos.Select(x => x.ValorTotal);
            var outrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorOutras, valores, true, 2, false);
            var fretes = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorFrete, valores, true, 2, false);
            var descontos = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorDesconto, valores, true, 2, false);
            var outrosSeguros = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorSeguro, valores, true, 2, false);

            // Recebe o valor rateado de desconto do item não o desconto do item.
            item.ValorOutras = outrasDespesas[indice];
            // The freight, discount and insurance fields are replaced by their shares, as above.
            // ValorDescontoItem stays as the item's own discount.
            item.ValorFrete = fretes[indice];
            item.ValorDesconto = descontos[indice];
            item.ValorSeguro = outrosSeguros[indice];

            return CalcularValorContabil(item, validacao, natureza);
        }

        /// <summary>
        /// Calcular o valor contabil de outras notas.
        /// </summary>
        /// <param name="outrasNotas">Outras notas.</param>
        /// <param name="item">Item das outras notas.</param>
        /// <param name="itensValidos">Itens válidos.</param>
        /// <param name="configuracao">Configuração da exportação contábil.</param>
        /// <returns>Retorna o valor contábil.</returns>
        private Decimal CalcularValorContabilIOutrasNotas(OutrasNotasEmitidas outrasNotas, OutrasNotasItens item, List<OutrasNotasItens> itensValidos, ConfiguracaoExportacaoContabil configuracao)
        {
            int indice = itensValidos.FindIndex(x => x.Codigo == item.Codigo);
            var valores = itensValidos.Select(x => x.ValorTotal);
            // Zero when the configuration does not deduct Funrural, so the value keeps it.
            var valorFunrural = configuracao.WebServiceEntradaDescontaFunrural ? item.ValorFunrural : 0.00M;

            var outrasDespesas = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorOutras, valores, true, 2, false);
            var fretes = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorFrete, valores, true, 2, false);
            var descontos = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorDesconto, valores, true, 2, false);
            var outrosSeguros = UtilitarioTexto.DistribuirProporcionalmente(outrasNotas.ValorSeguro, valores, true, 2, false);

            // Recebe o valor rateado de desconto do item não o desconto do item. 
            item.ValorOutras = outrasDespesas[indice];
            item.ValorFrete = fretes[indice];
            item.ValorDesconto = descontos[indice];
            item.ValorSeguro = outrosSeguros[indice];
            // The overload called here always adds ValorFunrural. Subtracting it when the flag is
            // set leaves Funrural out of the final value.
            return CalcularValorContabil(item) - valorFunrural;
        }

        private decimal CalcularValorContabil(NotaCompraItens item, Boolean validacao, decimal valorRetido)
        {
            if (!validacao)
            {
                // Without validacao, ICMS ST and its adjustment are left out of the value.
                return item.ValorTotal + item.ValorFreteNf + item.ValorIpi + item.ValorFcpSt + item.ValorAjusteIpi + item.ValorOutras + item.ValorSeguro - item.ValorDescontoItem - item.ValorDesconto + item.ValorIcmsMonofasico - valorRetido;
            }

            // With validacao, ICMS ST and its adjustment are added on top of the other terms.
            return item.ValorTotal + item.ValorFreteNf + item.ValorIpi + item.ValorAjusteIpi + item.ValorAjusteIcmsSt + item.ValorFcpSt + item.ValorOutras + item.ValorIcmsSt + item.ValorSeguro - item.ValorDescontoItem - item.ValorDesconto + item.ValorIcmsMonofasico - valorRetido;
        }

        private decimal CalcularValorContabil(NotaFiscalItens item, Boolean validacao)
        {
            if (!validacao)
            {
                return item.ValorTotal + item.ValorFrete + item.ValorIpi + item.ValorOutras + item.ValorSeguro - item.ValorDescontoItem - item.ValorDesconto;
            }

            return item.ValorTotal + item.ValorFrete + item.ValorIpi + item.ValorOutras + item.ValorFcpSt + item.ValorIcmsSt + item.ValorSeguro - item.ValorDescontoItem - item.ValorDesconto;
        }

        private decimal CalcularValorContabil(NotaFiscalServico servico, decimal valorRetido)
        {
            // Item discount, spread discount and other retentions are always subtracted.
            // valorRetido adds a further deduction.
            return servico.ValorTotal - servico.ValorDescontoItem - servico.ValorDesconto - servico.ValorOutrasRetencoes - valorRetido;
        }

        private decimal CalcularValorContabil(OutrasNotasItens item)
        {
            // Funrural is always included here. Callers remove it when required.
            return item.ValorTotal + item.ValorFrete + item.ValorIpi + item.ValorOutras + item.ValorIcmsSt + item.ValorSeguro + item.ValorAjusteIcmsSt + item.ValorFunrural - item.ValorDescontoItem - item.ValorDesconto;
        }

        private decimal CalcularValorContabil(OutrasNotasItens item, bool validacao, NaturezaMaterial natureza)
        {
            // PIS and COFINS enter the value only when the nature's flags ask for them.
            var valorContabil = item.ValorTotal + item.ValorFrete + item.ValorIpi + item.ValorOutras + item.ValorIcmsSt + item.ValorSeguro + item.Valor2 + (natureza.SomarPisTotalNf ? item.ValorPis : decimal.Zero) + (natureza.SomarCofinsTotalNf ? item.ValorCofins : decimal.Zero) - item.ValorDescontoItem - item.ValorDesconto;

            if (!validacao)
            {
                // Funrural is added only when validacao is false.
                return valorContabil + item.ValorFunrural;
            }

            return valorContabil;
        }

        #endregion

        #region CalcularValorBaseIcmsContabil

        /// <summary>
        /// Calcular o valor base do ICMS do lancamento.
        /// </summary>
        /// <param name="item">Nota de compra item.</param>
        /// <param name="validacao">Verdadeiro ou falso.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorBaseIcmsAntigo(NotaCompraItens item, Boolean validacao)
        {
            if (!validacao)
            {
                // Without validacao the base is zero, not the item base.
                return 0.00M;
            }

            return item.ValorBaseIcms + item.ValorAjusteBaseIcms;
        }

        /// <summary>
        /// Calcula o valor base do ICMS do item.
        /// </summary>
        /// <param name="item">Item com as propriedades ValorBaseIcms e ValorAjusteBaseIcms.</param>
        /// <param name="creditaIcms">Credita Icms.</param>
        /// <returns>Retorno um valores decimal.</returns>
        private decimal CalcularValorBaseIcms(dynamic item, bool creditaIcms)
        {
            // The property lookup is bound at run time. item needs readable ValorBaseIcms and
            // ValorAjusteBaseIcms whose sum converts to decimal, or a RuntimeBinderException is
            // raised.
            return (creditaIcms ? item.ValorBaseIcms + item.ValorAjusteBaseIcms : 0.00M);
        }

        /// <summary>
        /// Calcula o valor do ICMS do item.
        /// </summary>
        /// <param name="item">Item com as propriedades ValorIcms e ValorAjusteIcms.</param>
        /// <param name="creditaIcms">Credita Icms.</param>
        /// <returns>Retorno um valores decimal.</returns>
        private decimal CalcularValorIcms(dynamic item, bool creditaIcms)
        {
            // Same run-time binding as the base calculation, here on ValorIcms and
            // ValorAjusteIcms.
            return (creditaIcms ? item.ValorIcms + item.ValorAjusteIcms : 0.00M);
        }

        /// <summary>
        /// Calcular o valor do ICMS do lancamento.
        /// </summary>
        /// <param name="item">Nota de compra item.</param>
        /// <param name="ramoAtividade">Ramo atividade.</param>
        /// <param name="creditaIcms">Verdadeiro ou falso.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularValorIcmsAntigo(NotaCompraItens item, RamoAtividade ramoAtividade, bool creditaIcms)
        {
            // Agriculture and livestock keep the ICMS value even when ICMS is not credited. Every
            // other activity gets zero.
            if (!creditaIcms && ramoAtividade != RamoAtividade.Agropecuaria)
            {
                return 0.00M;
            }

            return item.ValorIcms + item.ValorAjusteIcms;
        }

        #endregion

        /// <summary>
        /// Calcula a porcentagem do fundo de combate a pobreza.
        /// </summary>
        /// <param name="material">Material.</param>
        /// <param name="classificacao">Classificação.</param>
        /// <param name="aliquotaUfDifalFcp">AliquotaUfDifalFcp.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularPorcentagemFcp(Material material, EntidadeClassificacao classificacao, AliquotaUfDifalFcp aliquotaUfDifalFcp)
        {
            // The rate is zero unless a classification exists and both it and the material enable
            // FCP.
            if (!(classificacao != null && classificacao.CalcularFcp && material.CalcularFcp))
            {
                return 0.00M;
            }

            // A missing rate row also yields zero.
            if (aliquotaUfDifalFcp != null)
            {
                return aliquotaUfDifalFcp.PorcentagemFcpMaterial;
            }

            return 0.00M;
        }

        /// <summary>
        /// Calcula a porcentagem do fundo de combate a pobreza substituição tributária. 
        /// </summary>
        /// <param name="material">Material.</param>
        /// <param name="classificacao">Classificação.</param>
        /// <param name="aliquotaUfDifalFcp">AliquotaUfDifalFcp.</param>
        /// <returns>Retorna um decimal.</returns>
        private decimal CalcularPorcentagemFcpSt(Material material, EntidadeClassificacao classificacao, AliquotaUfDifalFcp aliquotaUfDifalFcp)
        {
            // Same rule as the FCP rate, but driven by the ST flags of classification and
            // material.
            if (!(classificacao != null && classificacao.CalcularFcpSt && material.CalcularFcpSt))
            {
                return 0.00M;
            }

            if (aliquotaUfDifalFcp != null)
            {
                // The ST rate is taken from PorcentagemFcpMaterial, the same field the plain FCP
                // rate reads.
                return aliquotaUfDifalFcp.PorcentagemFcpMaterial;
            }

            return 0.00M;
        }
    }
}
