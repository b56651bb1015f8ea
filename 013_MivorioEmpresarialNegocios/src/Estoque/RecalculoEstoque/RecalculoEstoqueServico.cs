using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Estoque;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque.Enumeradores;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Estoque;
using Lote = Mivorio.Empresarial.BD.Tabelas.Materiais.Lote;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// Shares its state through the inherited filter strings and the parameter list, so each public
    /// entry point clears the filters itself before building new ones.
    /// </summary>
    public class RecalculoEstoqueServico : FiltrosRecalculoEstoque
    {
        /// <summary>
        /// Collects one parameter set per stock movement from all Popular* methods;
        /// RecalculaEstoque reads it and RecalcularEstoque clears it before refilling.
        /// </summary>
        private readonly List<DadosParametrosCalculaEstoque> listaDadosProcedureParametrosCalculaEstoque = new List<DadosParametrosCalculaEstoque>();
        private readonly EstoqueRepositorio _estoqueRepositorio;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly DadosRecalculo _dadosRecalculo;
        /// <summary>
        /// Not readonly because GravarMD5 passes it by ref, and C# does not allow a readonly field
        /// to be passed by ref outside the constructor.
        /// </summary>
        private ADODB.Connection _conexaoBanco;

        public RecalculoEstoqueServico(IRepositorioBase repositorioBase, ADODB.Connection conexaoBanco, DadosRecalculo dadosRecalculo, int codigoEmpresa, int codigoFilial)
        {
            _conexaoBanco = conexaoBanco;
            _estoqueRepositorio = new EstoqueRepositorio(repositorioBase);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _dadosRecalculo = dadosRecalculo;
        }

        /// <summary>
        /// Rewrites the PAF integrity hash of the rows of the table that the filter picks.
        /// </summary>
        void GravarMD5(string filtroPesquisa, string nomeTabela, string sqlPesquisa)
        {
            // The connection is passed by ref, so CriptografiaRegistrosPaf works on this service's
            // own connection field.
            new CriptografiaRegistrosPaf(nomeTabela, filtroPesquisa, ref _conexaoBanco, sqlPesquisa).CriptografarDados();
        }

        void FechaServidorAplicacao()
        {
            Process.GetProcessesByName("nServerApp").ToList().ForEach(x => { x.Kill(); });
        }

        /// <summary>
        /// Field order here matches the argument order RecalculaEstoque uses when it formats the
        /// procedure call.
        /// </summary>
        DadosParametrosCalculaEstoque PopularDadosProcedureParamentrosCalculaEstoque(int codigoEmpresa, int origem, int codigoLancamento, int id, DateTime dataKardex, int codigoFilial, int codigoMateiral, int estoqueLote, int estoqueAlmoxarifado, int estoqueImportacaoDados, int tipoCalculo)
        {
            return new DadosParametrosCalculaEstoque
            {
                CodigoEmpresa = codigoEmpresa,
                Origem = origem,
                CodigoLancamento = codigoLancamento,
                Id = id,
                DataKardex = dataKardex,
                CodigoFilial = codigoFilial,
                CodigoMaterial = codigoMateiral,
                EstoqueLote = estoqueLote,
                EstoqueAlmoxarifado = estoqueAlmoxarifado,
                EstoqueImportacaoDados = estoqueImportacaoDados,
                TipoCalculo = tipoCalculo
            };
        }

        /// <summary>
        /// Turns the item's cost-operation rule into a SQL expression by textual substitution and
        /// writes it into VL_CUSTO_OPERACAO of the entry or issued item row. Origem 0 targets
        /// purchase entry items; any other value targets issued invoice items.
        /// </summary>
        void Atualiza_Custo_Operacao_Recalculo(int codigoLancamento, int id, int Origem)
        {
            // Origem 0 and Origem 2 both end up with the entry lookup, because Origem 2 overwrites
            // the exit lookup just below; other values keep the exit lookup.
            DadosCustoOperacaoRecalculo dadosCustoOperacao = Origem == 0 ? _estoqueRepositorio.BuscarDadosCustoOperacaoRecalculoEntrada(codigoLancamento, id) : _estoqueRepositorio.BuscarDadosCustoOperacaoRecalculoSaida(codigoLancamento, id);

            if (Origem == 2)
            {
                dadosCustoOperacao = _estoqueRepositorio.BuscarDadosCustoOperacaoRecalculoEntrada(codigoLancamento, id);
            }

            // Without cost data nothing is written and no hash is rewritten.
            if (dadosCustoOperacao == null) return;

            // Strips the "@" markers and inlines the percentages, writing the markup percentages
            // with "." as the decimal separator so SQL reads them as numbers. For example
            // "@VL_UNITARIO*@PR_II" with PorcentagemII 10 becomes "VL_UNITARIO*10".
            string regra = string.IsNullOrEmpty(dadosCustoOperacao.RegraCustoOperacao) ? "" : dadosCustoOperacao.RegraCustoOperacao.Replace("@", "").Replace("PR_II", dadosCustoOperacao.PorcentagemII.ToString()).Replace(
                    "PR_CUSTO_ALOCADO_MARKUP", dadosCustoOperacao.PorcentagemCustoAlocadoMarkup.ToString().Replace(",", ".")).Replace("PR_DESPESA_ALOCDA_MARKUP", dadosCustoOperacao.PorcentagemDespesaAlocadaMarkup.ToString().Replace(",", "."));

            if (Origem == 0)
            {
                if (dadosCustoOperacao.ValorUnitarioConvertido > 0)
                {
                    // When a converted unit value exists, the rule is evaluated on the converted
                    // columns. For example "VL_UNITARIO*NR_QUANTIDADE" becomes
                    // "VL_UNITARIO_CONVERTIDO*NR_QUANTIDADE_CONVERTIDA".
                    regra = regra.Replace("VL_UNITARIO", "VL_UNITARIO_CONVERTIDO")
                       .Replace("NR_QUANTIDADE", "NR_QUANTIDADE_CONVERTIDA");
                }

                // Entry items inline freight and other amounts as literals, read the discount from
                // VL_DESCONTO, and treat the customs value as zero.
                regra = regra.Replace("VL_FRETENF", dadosCustoOperacao.ValorFreteNf.ToString().Replace(",", "."))
                 .Replace("VL_OUTROS", dadosCustoOperacao.ValorOutros.ToString().Replace(",", "."))
                 .Replace("VL_FRETENFAP", dadosCustoOperacao.ValorFreteAp.ToString().Replace(",", "."))
                 .Replace("VL_DESCONTO_RATEADO", "VL_DESCONTO")
                 .Replace("VL_ADUANEIRO", "0");
            }
            else
            {
                // Issued-item rules are renamed to that table's column names, and the two expense
                // placeholders are set to zero.
                regra = regra
                .Replace("VL_OUTROS", "VL_OUTRAS")
                .Replace("VL_OUTROS", "VL_OUTRAS")
                .Replace("VL_FRETENF", "VL_FRETE")
                .Replace("VL_DESCONTO+", "VL_DESCONTO_RATEADO+")
                .Replace("VL_OUTRAS_DESPESAS", "0")
                .Replace("VL_DESPESAS_ACESSORIAS", "0");
            }

            // A null or empty rule ends here, so no UPDATE is built from an empty expression.
            if (string.IsNullOrEmpty(regra)) return;

            // The rule is placed unquoted in the SET clause, so its column names resolve against
            // the row being updated. Any remaining "," is turned into "." so decimal literals are
            // read correctly.
            if (Origem == 0)
                _estoqueRepositorio.ExecutarComando(string.Format("UPDATE DBO.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS SET  VL_CUSTO_OPERACAO = {0} WHERE CD_ENTRADA = {1} AND CD_ID = {2}", regra.Replace(",", "."), codigoLancamento, id));
            else
                _estoqueRepositorio.ExecutarComando(string.Format("UPDATE DBO.TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_OPERACAO = {0} WHERE CD_NOTA = {1} AND CD_ID = {2}", regra.Replace(",", "."), codigoLancamento, id));

            // Rewrites the hash of the TBL_NOTAS_EMITIDAS_ITENS row keyed by the same launch code
            // and item id.
            GravarMD5(string.Format("CD_NOTA = {0} AND CD_ID = {1}", codigoLancamento, id), "TBL_NOTAS_EMITIDAS_ITENS", "");
        }

        /// <summary>
        /// Evaluates the final-cost rule against the item view (entry view for Origem 1, issued
        /// view for Origem 2) and stores the result on both the material and the item row. Other
        /// Origem values only rewrite the material's hash.
        /// </summary>
        void Atualiza_Custo_Final(string regra, int codigoLancamento, int codigoMaterial, int id, decimal valorUnitarioConvertido, int Origem)
        {
            // The replacements are chained on purpose: "@VL_FCP_ST" becomes "VL_FCP_ST", then
            // "VL_FCP_ICMS_ST", then "IsNull(VL_FCP_ST, 0)", while a plain "VL_FCP" stays
            // "VL_FCP_ICMS".
            regra = regra.Replace("@", "").Replace("VL_FCP", "VL_FCP_ICMS").Replace("VL_FCP_ICMS_ST", "IsNull(VL_FCP_ST, 0)");

            if (valorUnitarioConvertido > 0)
            {
                regra = regra.Replace("VL_UNITARIO", "VL_UNITARIO_CONVERTIDO")
                             .Replace("NR_QUANTIDADE", "NR_QUANTIDADE_CONVERTIDA");
            }
            // For entries, "AL_FCP_ST" becomes "PR_FCP_ST" and is then wrapped as
            // "ISNULL((PR_FCP_ST), 0)".
            if (Origem == 1)
            {
                regra = regra.Replace("AL_FCP", "PR_FCP")
                         .Replace("PR_FCP_ST", "ISNULL((PR_FCP_ST), 0)");
            }

            if (Origem == 1)
            {
                // The subquery picks one view row by launch and item id, and its value becomes the
                // material's VL_CUSTO_FINAL.
                _estoqueRepositorio.ExecutarComando(string.Format(@"UPDATE DBO.TBL_MATERIAIS                        SET VL_CUSTO_FINAL = (SELECT {0} FROM DBO.SEL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS WHERE CD_ENTRADA = {1} AND CD_ID = {2}) WHERE CD_MATERIAL = {3} ",
                                                                      regra, codigoLancamento, id, codigoMaterial));
            }

            if (Origem == 1)
            {
                _estoqueRepositorio.ExecutarComando(string.Format(@"UPDATE DBO.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS SET VL_CUSTO_FINAL = (SELECT {0} FROM DBO.SEL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS WHERE CD_ENTRADA = {1} AND CD_ID = {2}) WHERE CD_ENTRADA  = {3} AND CD_ID = {4}",
                    regra, codigoLancamento, id, codigoLancamento, id));
            }

            // Issued items take the FCP rate placeholders as zero.
            if (Origem == 2)
            {
                regra = regra.Replace("AL_FCP", "0").Replace("AL_FCP_ST", "0");
            }

            if (Origem == 2)
            {
                _estoqueRepositorio.ExecutarComando(string.Format(@"UPDATE DBO.TBL_MATERIAIS            SET VL_CUSTO_FINAL = (SELECT {0} FROM DBO.SEL_NOTAS_EMITIDAS_ITENS WHERE CD_NOTA = {1} AND CD_ID = {2}) WHERE CD_MATERIAL = {3}",
                    regra, codigoLancamento, id, codigoMaterial));
            }

            if (Origem == 2)
            {
                _estoqueRepositorio.ExecutarComando(string.Format(@"UPDATE DBO.TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_FINAL = (SELECT {0} FROM DBO.SEL_NOTAS_EMITIDAS_ITENS WHERE CD_NOTA = {1} AND CD_ID = {2}) WHERE CD_NOTA     = {3} AND CD_ID = {4}",
                    regra, codigoLancamento, id, codigoLancamento, id));
            }


            if (Origem == 2)
            {
                GravarMD5(string.Format("CD_NOTA = {0} AND CD_ID = {1}", codigoLancamento, id), "TBL_NOTAS_EMITIDAS_ITENS", "");
            }

            // Runs for every Origem, since TBL_MATERIAIS may have been updated above.
            GravarMD5(string.Format("CD_MATERIAL = {0}", codigoMaterial), "TBL_MATERIAIS", "");
        }

        /// <summary>
        /// Queues one procedure call with origin 1 for each purchase entry item that matches the
        /// filter. When recalculaCustoFinal is set, it first recomputes the item's final and
        /// operation cost if the row carries a rule for each.
        /// </summary>
        void PopularListaRecalculoEstoqueNotasComprasEntradas(bool recalculoTotal, string FiltroEstoque, bool recalculaCustoFinal)
        {
            var dadosRecalculoEstoqueEntradas =
                _estoqueRepositorio.BuscarDadosRecalculoEstoqueNotasEntradas(FiltroEstoque);

            foreach (var dadosRecalculoEstoque in dadosRecalculoEstoqueEntradas)
            {
                // Final cost is updated before operation cost, and both run before the movement is
                // queued.
                if (recalculaCustoFinal == true && string.IsNullOrEmpty(dadosRecalculoEstoque.RegraCustoFinal) == false)
                {
                    Atualiza_Custo_Final(dadosRecalculoEstoque.RegraCustoFinal, dadosRecalculoEstoque.CodigoLancamento, dadosRecalculoEstoque.CodigoMaterial, dadosRecalculoEstoque.Codigo, dadosRecalculoEstoque.ValorUnitarioConvertido, 1);
                }
                if (recalculaCustoFinal == true && string.IsNullOrEmpty(dadosRecalculoEstoque.RegraCustoOperacao) == false)
                {
                    Atualiza_Custo_Operacao_Recalculo(dadosRecalculoEstoque.CodigoLancamento, dadosRecalculoEstoque.Codigo, 0);
                }

                // The total-recalculation flag turns the procedure's calculation type into 0;
                // otherwise ModuloRecalculo is passed through.
                listaDadosProcedureParametrosCalculaEstoque.Add(PopularDadosProcedureParamentrosCalculaEstoque(dadosRecalculoEstoque.CodigoEmpresa,
                    1,
                    dadosRecalculoEstoque.CodigoLancamento,
                    dadosRecalculoEstoque.Codigo,
                    dadosRecalculoEstoque.DataLancamento,
                    dadosRecalculoEstoque.CodigoFilial,
                    dadosRecalculoEstoque.CodigoMaterial,
                    _dadosRecalculo.X_Controle_por_Lote.GetHashCode(),
                    _dadosRecalculo.X_Controle_por_Almoxarifado.GetHashCode(),
                    _dadosRecalculo.X_Estoque_Importacao_Dados.GetHashCode(),
                    recalculoTotal ? 0 : _dadosRecalculo.ModuloRecalculo));
            }
        }

        /// <summary>
        /// Same flow as the purchase-entry method, but for issued invoice entries, with origin 2
        /// for the cost updates and for the queued call.
        /// </summary>
        void PopularListaRecalculoEstoqueNotasEmitidasEntradas(bool recalculoTotal, string FiltroEstoque, bool recalculaCustoFinal)
        {
            var dadosRecalculoEstoqueEntradas =
                _estoqueRepositorio.BuscarDadosRecalculoEstoqueNotasEmitidasEntradas(FiltroEstoque);

            foreach (var dadosRecalculoEstoque in dadosRecalculoEstoqueEntradas)
            {
                if (recalculaCustoFinal == true && string.IsNullOrEmpty(dadosRecalculoEstoque.RegraCustoFinal) == false)
                {
                    Atualiza_Custo_Final(dadosRecalculoEstoque.RegraCustoFinal, dadosRecalculoEstoque.CodigoLancamento, dadosRecalculoEstoque.CodigoMaterial, dadosRecalculoEstoque.Codigo, dadosRecalculoEstoque.ValorUnitarioConvertido, 2);
                }
                if (recalculaCustoFinal == true && string.IsNullOrEmpty(dadosRecalculoEstoque.RegraCustoOperacao) == false)
                {
                    Atualiza_Custo_Operacao_Recalculo(dadosRecalculoEstoque.CodigoLancamento, dadosRecalculoEstoque.Codigo, 2);
                }
                listaDadosProcedureParametrosCalculaEstoque.Add(PopularDadosProcedureParamentrosCalculaEstoque(dadosRecalculoEstoque.CodigoEmpresa,
                    2,
                    dadosRecalculoEstoque.CodigoLancamento,
                    dadosRecalculoEstoque.Codigo,
                    dadosRecalculoEstoque.DataLancamento,
                    dadosRecalculoEstoque.CodigoFilial,
                    dadosRecalculoEstoque.CodigoMaterial,
                    _dadosRecalculo.X_Controle_por_Lote.GetHashCode(),
                    _dadosRecalculo.X_Controle_por_Almoxarifado.GetHashCode(),
                    _dadosRecalculo.X_Estoque_Importacao_Dados.GetHashCode(),
                    recalculoTotal ? 0 : _dadosRecalculo.ModuloRecalculo));
            }
        }

        /// <summary>
        /// Maps each movement origin to the repository query that returns its rows under
        /// FiltroEstoque. Any enum value without a case throws, which also stops
        /// PopularListaRecalculoEstoque.
        /// </summary>
        List<DadosRecalculoEstoque> ObterDadosRecalculaEstoque(OrigemRecalculo origem)
        {
            switch (origem)
            {
                case OrigemRecalculo.EstoqueContagem:
                    return _estoqueRepositorio.BuscarDadosRecalculaEstoqueContagem(FiltroEstoque);
                case OrigemRecalculo.FracionamentoEntrada:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueFracionamentoEntrada(FiltroEstoque);
                case OrigemRecalculo.FracionamentoSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueFracionamentoSaida(FiltroEstoque);
                case OrigemRecalculo.NotasEmitidasSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueNotasEmitidasSaidas(FiltroEstoque);
                case OrigemRecalculo.FaturamentoServicos:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueNotasFaturamentoServicos(FiltroEstoque);
                case OrigemRecalculo.NotasFaturamentoSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueNotasFaturamentoSaidas(FiltroEstoque);
                case OrigemRecalculo.RequisicoesEntrada:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueRequisicoesEntradas(FiltroEstoque);
                // Both transfer directions read the same query; the rows are queued twice, once
                // tagged with each origin value.
                case OrigemRecalculo.TransferenciaAlmoxarifadoEntrada:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueTransferenciaAlmoxarifado(FiltroEstoque);
                case OrigemRecalculo.TransferenciaAlmoxarifadoSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueTransferenciaAlmoxarifado(FiltroEstoque);
                case OrigemRecalculo.OrdemProducaoEntrada:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueOrdemProducaoEntradas(FiltroEstoque);
                case OrigemRecalculo.OrdemProducaoSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueOrdemProducaoSaidas(FiltroEstoque);
                case OrigemRecalculo.PdvSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoquePdvSaidas(FiltroEstoque);
                case OrigemRecalculo.OrdemServicoSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoOrdemServicoSaidas(FiltroEstoque);
                case OrigemRecalculo.RequisicoesSaida:
                    return _estoqueRepositorio.BuscarDadosRecalculoEstoqueRequisicoesSaidas(FiltroEstoque);
                default:
                    throw new ArgumentOutOfRangeException(nameof(origem));
            }
        }

        /// <summary>
        /// Queues one procedure call per row, using the enum's integer value as the procedure's
        /// origin argument.
        /// </summary>
        void PopularRecalculoEstoque(List<DadosRecalculoEstoque> dadosRecalculo, OrigemRecalculo origem, bool recalculoTotal)
        {
            dadosRecalculo.ForEach(item =>
            {
                listaDadosProcedureParametrosCalculaEstoque.Add(PopularDadosProcedureParamentrosCalculaEstoque(item.CodigoEmpresa,
                    (int)origem,
                    item.CodigoLancamento,
                    item.Codigo,
                    item.DataLancamento,
                    item.CodigoFilial,
                    item.CodigoMaterial,
                      _dadosRecalculo.X_Controle_por_Lote.GetHashCode(),
                    _dadosRecalculo.X_Controle_por_Almoxarifado.GetHashCode(),
                    _dadosRecalculo.X_Estoque_Importacao_Dados.GetHashCode(),
                    recalculoTotal ? 0 : _dadosRecalculo.ModuloRecalculo
                ));
            });
        }

        /// <summary>
        /// Runs the stored procedure once per queued movement, oldest kardex date first. OrderBy is
        /// stable, so movements on the same date keep their queue order: enum order first, then
        /// purchase entries, then issued entries.
        /// </summary>
        void RecalculaEstoque()
        {
            listaDadosProcedureParametrosCalculaEstoque.OrderBy(x => x.DataKardex).ToList().ForEach(item =>
            {
                // "{4:s}" writes the date in the sortable yyyy-MM-ddTHH:mm:ss pattern inside
                // quotes, so SQL Server parses it regardless of locale.
                _estoqueRepositorio.ExecutarComando(string.Format("PROCEDURE_CALCULA_ESTOQUE {0},{1},{2},{3}, '{4:s}',{5}, {6}, {7}, {8}, {9}, {10}", item.CodigoEmpresa, item.Origem, item.CodigoLancamento, item.Id, item.DataKardex, item.CodigoFilial, item.CodigoMaterial, item.EstoqueLote, item.EstoqueAlmoxarifado, item.EstoqueImportacaoDados, item.TipoCalculo));
            });
        }

        /// <summary>
        /// A partial recalculation deletes data per material picked by Filtro, so AjustarFiltros
        /// must run first; a total recalculation truncates the recalculation tables instead.
        /// </summary>
        void LimparDados(bool recalculoTotal)
        {
            if (recalculoTotal == false)
            {
                _estoqueRepositorio.BuscarMateriaisFiltro(this.Filtro).ToList().ForEach(x =>
                {
                    DeletarDadosRecalculoEstoque(x.CodigoMaterial);
                });
            }
            else
            {
                _estoqueRepositorio.TruncarTabelasRecalculoEstoque();
            }
        }

        /// <summary>
        /// ModuloRecalculo chooses the tables: 0 clears all three, 2 clears the recalculation
        /// tables only, and 1 clears the kardex cost rows only.
        /// </summary>
        void DeletarDadosRecalculoEstoque(int codigoMaterial)
        {
            if (_dadosRecalculo.ModuloRecalculo == 0 || _dadosRecalculo.ModuloRecalculo == 2)
            {
                _estoqueRepositorio.DeletarDadosTabelasRecalculoEstoque(FiltroKardex, FiltroDataKardex, codigoMaterial);
            }

            if (_dadosRecalculo.ModuloRecalculo == 0)
            {
                // The date filter, when set, is joined with AND before the material condition, and
                // the filial filter, when set, is joined with AND after it.
                _estoqueRepositorio.ExecutarComando(string.Format(@"DELETE FROM  DBO.TBL_MATERIAIS_ESTOQUE_FILA  WHERE {0} (CD_MATERIAL = {1}) {2}", FiltroDataFila != "" ? FiltroDataFila + " AND " : "", codigoMaterial, FiltroFila != "" ? " AND " + FiltroFila : ""));
            }

            if (_dadosRecalculo.ModuloRecalculo == 0 || _dadosRecalculo.ModuloRecalculo == 1)
            {
                // Same pattern as the queue delete, with the kardex date filter before the
                // material condition and the kardex filial filter after it.
                _estoqueRepositorio.ExecutarComando(string.Format("DELETE FROM DBO.TBL_MATERIAIS_KARDEX_CUSTO WHERE {0} (CD_MATERIAL = {1}) {2}", FiltroDataKardex != "" ? FiltroDataKardex + " AND " : "", codigoMaterial, FiltroKardex != "" ? " AND " + FiltroKardex : ""));
            }
        }

        /// <summary>
        /// Keeps only digits, ";", "," and spaces so user-typed codes can be concatenated into SQL
        /// lists. For example "12;a3" becomes "12;3"; null stays null.
        /// </summary>
        static string ApenasCodigos(string valor)
        {
            if (valor == null) return null;

            return new string(valor.Where(c => char.IsDigit(c) || c == ';' || c == ',' || c == ' ').ToArray());
        }

        /// <summary>
        /// Fills the inherited filters from the user's selection; it relies on LimparDadosFiltros
        /// having reset them, since the filial filters are appended with +=.
        /// </summary>
        void AjustarFiltros(bool recalculoTotal)
        {
            if (recalculoTotal == false)
            {
                // Product codes typed as "1; 2" become the IN list "1, 2".
                Filtro = _dadosRecalculo.CodigoProduto != "" ? "(CD_MATERIAL in(" + ApenasCodigos(_dadosRecalculo.CodigoProduto).Replace(";", ",") + "))" : "(CD_MATERIAL > 0)";

                // Both date filters are set only when a final date exists, and they use the
                // initial date as the lower bound.
                if (_dadosRecalculo.DataFinal != null)
                {
                    FiltroDataKardex = string.Format("(DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '{0}', 102) AND CONVERT(DATETIME, '{1}', 102))", _dadosRecalculo.DataInicial, _dadosRecalculo.DataFinal);
                }

                if (_dadosRecalculo.DataFinal != null)
                {
                    FiltroDataFila = string.Format("(DT_MOVKARDEX BETWEEN CONVERT(DATETIME, '{0}', 102) AND CONVERT(DATETIME, '{1}', 102))", _dadosRecalculo.DataInicial, _dadosRecalculo.DataFinal);
                }

                // Adds the same product codes again as an OR chain. For example "1;2" yields
                // "(CD_MATERIAL in(1,2)) AND (CD_MATERIAL = 1 OR CD_MATERIAL = 2)".
                if (_dadosRecalculo.CodigoProduto != "")
                {
                    Filtro += " AND (CD_MATERIAL = " + ApenasCodigos(_dadosRecalculo.CodigoProduto).Replace(";", " OR CD_MATERIAL = ") + ")";
                }


                if (_dadosRecalculo.CodigoSubGrupo != "")
                {
                    Filtro += " AND (CD_SUBGRUPO = " + ApenasCodigos(_dadosRecalculo.CodigoSubGrupo).Replace(";", " OR CD_SUBGRUPO = ") + ")";
                }

                if (_dadosRecalculo.CodigoGrupo != "")
                {
                    Filtro += " AND (CD_GRUPO = " + ApenasCodigos(_dadosRecalculo.CodigoGrupo).Replace(";", " OR CD_GRUPO = ") + ")";
                }

                // For example filial input "1;2" gives "(1 = 1) AND (CD_FILIAL = 1 OR CD_FILIAL =
                // 2)".
                if (_dadosRecalculo.CodigoFilial != "")
                {
                    // FiltroFila and FiltroKardex both split filial codes on ";", so the two
                    // filters tokenize the same input alike.
                    FiltroFila += "(1 = 1) AND (CD_FILIAL = " + ApenasCodigos(_dadosRecalculo.CodigoFilial).Replace(";", " OR CD_FILIAL = ") + ")";
                }

                if (_dadosRecalculo.CodigoFilial != "")
                {
                    FiltroKardex += " (1 = 1) AND (CD_FILIAL = " + ApenasCodigos(_dadosRecalculo.CodigoFilial).Replace(";", " OR CD_FILIAL = ") + ")";
                }
            }
            else
            {
                // A total recalculation covers every material, and all other filters stay empty.
                Filtro = "(CD_MATERIAL > 0)";
            }
        }

        void PopularListaRecalculoEstoque(bool recalculoTotal)
        {
            // Walks every OrigemRecalculo value in declaration order, fetching and queuing its
            // movements.
            Enum.GetValues(typeof(OrigemRecalculo)).Cast<int>().ToList()
                .ForEach(x => PopularRecalculoEstoque(ObterDadosRecalculaEstoque((OrigemRecalculo)x), (OrigemRecalculo)x, recalculoTotal));
        }

        /// <summary>
        /// Creates a stock row for each company, filial and material combination that has none
        /// registered yet, and rewrites that material's stock hash.
        /// </summary>
        void CadatrarMateriaisEstoque()
        {
            var empresaFiliais = _estoqueRepositorio.BuscarDadosEmpresaFilial();
            // Where is lazy, so each combination's count query runs as the loop reaches it, after
            // earlier inserts in the same loop.
            var empresaFiliaisNaoMovimentado = empresaFiliais.Where(condicao =>
                _estoqueRepositorio.ObterQuantidadeMaterialEstoqueRegistrada(condicao.CodigoMaterial, condicao.CodigoFilial, condicao.CodigoEmpresa) == 0);

            foreach (var empresaFilial in empresaFiliaisNaoMovimentado)
            {
                _estoqueRepositorio.CadastrarEntidade(PopularMaterialEstoque(empresaFilial));
                GravarMD5(string.Format("CD_MATERIAL = {0}", empresaFilial.CodigoMaterial), "TBL_MATERIAIS_ESTOQUE", "");
            }
        }

        /// <summary>
        /// The new row has a fixed early kardex date and has both its cost and stock calculation
        /// flags on.
        /// </summary>
        MaterialEstoque PopularMaterialEstoque(DadosEmpresaFilial empresaFilial)
        {
            return new MaterialEstoque
            {
                DataMovimentacaoKardex = new DateTime(1900, 1, 1),
                CalculaCusto = true,
                CalculaEstoque = true,
                CodigoEmpresa = empresaFilial.CodigoEmpresa,
                CodigoFilial = empresaFilial.CodigoFilial,
                CodigoMaterial = empresaFilial.CodigoMaterial,
            };
        }

        /// <summary>
        /// Resets every inherited filter to empty; later code compares them with "" and appends
        /// with +=, so this must run before AjustarFiltros.
        /// </summary>
        void LimparDadosFiltros()
        {
            Filtro = "";
            FiltroDataFila = "";
            FiltroDataKardex = "";
            FiltroEstoque = "";
            FiltroEstoqueAuxiliar = "";
            FiltroFila = "";
            FiltroKardex = "";
        }

        /// <summary>
        /// Order matters: filters are built, old data deleted, then lots and warehouses reseeded
        /// before movements are queued and replayed by date, and missing stock rows are added last.
        /// </summary>
        public void RecalcularEstoque(bool recalculoTotal)
        {
            LimparDadosFiltros();

            AjustarFiltros(recalculoTotal);

            LimparDados(recalculoTotal);

            FechaServidorAplicacao();

            // FiltroEstoque joins the material filter with the kardex filial filter; the lot and
            // warehouse lookups use this version, which has no date condition.
            FiltroEstoque = FiltroKardex != "" ? Filtro + " AND " + FiltroKardex + " " : Filtro;


            if (_dadosRecalculo.ModuloRecalculo == 0 || _dadosRecalculo.ModuloRecalculo == 2)
            {
                // ModuloRecalculo 0 or 2 reinserts the lot and warehouse stock rows returned for
                // every registered lot and warehouse under the current filter.
                _estoqueRepositorio.ObterEntidades<Lote>("")
                    .ToList()
                    .ForEach(x =>
                    {
                        _estoqueRepositorio.CadastrarEntidade(_estoqueRepositorio.ObterMaterialLote(x.CodigoLote, FiltroEstoque));
                    });
            }

            if (_dadosRecalculo.ModuloRecalculo == 0 || _dadosRecalculo.ModuloRecalculo == 2)
            {
                _estoqueRepositorio.ObterEntidades<MaterialAlmoxarifado>("")
                        .ToList()
                        .ForEach(x =>
                        {
                            _estoqueRepositorio.CadastrarEntidade(_estoqueRepositorio.ObterEstoqueAlmoxarifado(x.CodigoAlmoxarifado, FiltroEstoque));
                        });
            }


            // The undated filter is kept in FiltroEstoqueAuxiliar before the date condition is
            // added for the movement queries.
            FiltroEstoqueAuxiliar = FiltroEstoque;
            FiltroEstoque = (FiltroDataKardex != "" ? FiltroDataKardex + " AND " : "") + FiltroEstoque;
            // Movement queries filter on the issue date. For example "(DT_LANCAMENTO BETWEEN ...)
            // AND (CD_MATERIAL > 0)" becomes "(DT_EMISSAO BETWEEN ...) AND (CD_MATERIAL > 0)".
            FiltroEstoque = FiltroEstoque.Replace("DT_LANCAMENTO", "DT_EMISSAO");

            // Clears parameters left from a previous call on the same instance so no movement is
            // replayed twice.
            listaDadosProcedureParametrosCalculaEstoque.Clear();

            PopularListaRecalculoEstoque(recalculoTotal);

            // Both invoice methods are called with recalculaCustoFinal false, so here they only
            // queue movements.
            PopularListaRecalculoEstoqueNotasComprasEntradas(recalculoTotal, FiltroEstoque, false);

            PopularListaRecalculoEstoqueNotasEmitidasEntradas(recalculoTotal, FiltroEstoque, false);

            RecalculaEstoque();

            CadatrarMateriaisEstoque();

            // The server is started again only when its executable exists in the application's
            // base directory.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "nServerApp.exe"))
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "nServerApp.exe");
            }
        }

        /// <summary>
        /// Rebuilds TBL_MATERIAIS_ESTOQUE from the kardex for this company. contadorNulo adds the
        /// typed product codes to the filter.
        /// </summary>
        public void ReprocessarEstoque(bool contadorNulo)
        {
            FechaServidorAplicacao();

            LimparDadosFiltros();

            Filtro = string.Format(@"(CD_MATERIAL > 0) AND (CD_EMPRESA = {0})", _codigoEmpresa);

            // Uses the typed filial codes when present, else the constructor's filial. For example
            // "1;2" gives "(CD_FILIAL = 1 OR CD_FILIAL = 2)", and no input with filial 3 gives
            // "(CD_FILIAL = 3)".
            Filtro += " AND (CD_FILIAL = " + (_dadosRecalculo.CodigoFilial != "" ? ApenasCodigos(_dadosRecalculo.CodigoFilial).Replace(";", " OR CD_FILIAL = ") : _codigoFilial.ToString()) + ")";

            if (contadorNulo == true && (_dadosRecalculo.CodigoProduto != ""))
            {
                Filtro += " AND (CD_MATERIAL = " + ApenasCodigos(_dadosRecalculo.CodigoProduto).Replace(";", " OR CD_MATERIAL = ") + ")";
            }

            // An OR is appended after every kardex material code, and the list is closed with a
            // false condition, so no kardex codes select no material.
            Filtro += " AND (";
            // For example kardex codes 5 and 7 give "(CD_MATERIAL = 5 OR CD_MATERIAL = 7 OR 1 =
            // 0)".
            _estoqueRepositorio.ObterCodigosMateriaisKardex()
                .ForEach(x => { Filtro += string.Format("CD_MATERIAL = {0} OR ", x); });
            Filtro += "1 = 0)";

            // The update trigger on TBL_MATERIAIS_ESTOQUE is disabled only around the bulk kardex
            // update and re-enabled right after. It is re-enabled even when an exception occurs
            // between these two statements.
            _estoqueRepositorio.ExecutarComando("ALTER TABLE DBO.TBL_MATERIAIS_ESTOQUE DISABLE TRIGGER TRG_TBL_MATERIAIS_ESTOQUE_REGATUALIZAR");

            try
            {
                // The bulk refresh and the material hash rewrite both use the full Filtro built
                // above.
                _estoqueRepositorio.AtualizarMateriaisEstoqueKardex(Filtro);

                GravarMD5(Filtro, "TBL_MATERIAIS", "");
            }
            finally
            {
                _estoqueRepositorio.ExecutarComando("ALTER TABLE DBO.TBL_MATERIAIS_ESTOQUE ENABLE TRIGGER TRG_TBL_MATERIAIS_ESTOQUE_REGATUALIZAR");
            }

            // The stock table's hashes are rewritten only after the trigger is back on.
            GravarMD5(Filtro, "TBL_MATERIAIS_ESTOQUE", "");

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "nServerApp.exe"))
            {
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "nServerApp.exe");
            }
        }
    }
}
