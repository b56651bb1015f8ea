/*
 * Builds and runs SQL that totals one month's quantities per NCM code for a stock report: purchase
 * entries and purchase-type notes, sales, returns, cereal tickets and transfers between producers.
 * The month, year and optional product and subgroup lists are fixed when the object is built and
 * read by every period query. Each public method assembles a query string, quotes NCM values
 * through EscaparTexto, appends the shared product and subgroup filter last, and returns the
 * single decimal that bcd.BuscarPorQuery gives back. Most of the queries count only documents
 * whose status is 2, and most divide quantities by the material index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Relatorios;

namespace Mivorio.Empresarial.Repositorio.Relatorios
{
    /// <summary>
    /// Each instance reports on one month and year, so covering another period needs a new
    /// instance; BuscarSaldo alone takes its period as arguments.
    /// </summary>
    public class RelatorioEstoqueCdoRepositorio : RepositorioBasico
    {
        /// <summary>
        /// A null or empty list adds no material filter, so every material with a matching NCM is
        /// counted.
        /// </summary>
        private readonly List<int> _codigosProdutos;
        private readonly List<int> _codigosSubgrupos;
        /// <summary>
        /// With the default of 0 for month or year, MONTH or YEAR comparisons in SQL Server match
        /// no rows, because MONTH only returns 1 to 12.
        /// </summary>
        private readonly int _ano;
        private readonly int _mes;

        public RelatorioEstoqueCdoRepositorio(IRepositorioBase repositorioBase, int mes = 0, int ano = 0, List<int> codigosProdutos = null, List<int> codigosSubgrupos = null) : base(repositorioBase)
        {
            _codigosProdutos = codigosProdutos;
            _codigosSubgrupos = codigosSubgrupos;
            _ano = ano;
            _mes = mes;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL string literal, for example O'B
        /// becomes O''B; null becomes an empty literal.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Yields lines starting with AND, so callers must append it after a WHERE clause; every
        /// caller here does so as its last step. With products {3,7} and no subgroups it gives "AND
        /// TBL_MATERIAIS.CD_MATERIAL in (3,7)".
        /// </summary>
        private string RetornarFiltrosProdutosSubgrupos()
        {
            var query = new StringBuilder();

            if (_codigosProdutos != null && _codigosProdutos.Any())
            {
                query.AppendLine("AND TBL_MATERIAIS.CD_MATERIAL in (" + string.Join(",", _codigosProdutos) + ")");
            }
            if (_codigosSubgrupos != null && _codigosSubgrupos.Any())
            {
                query.AppendLine("AND TBL_MATERIAIS.CD_SUBGRUPO in (" + string.Join(",", _codigosSubgrupos) + ")");
            }

            return query.ToString();
        }

        public decimal RetornarValorSaldoEntradas(TipoDestinoMovimentacao tipoDestino, string ncm, int? valorIndiceFixo = null)
        {
            // Wraps the single NCM in a one-item list so both overloads share one query.
            return RetornarValorSaldoEntradas(tipoDestino, new List<string> { ncm }, valorIndiceFixo);
        }

        /// <summary>
        /// Adds, per material, the quantity on purchase entries and on issued notes whose document
        /// type is flagged as a purchase note, then divides by the index. With entries 100, other
        /// notes 20 and index 60, the result is (20 + 100) / 60 = 2.
        /// </summary>
        public decimal RetornarValorSaldoEntradas(TipoDestinoMovimentacao tipoDestino, List<string> ncms, int? valorIndiceFixo = null)
        {
            var query = new StringBuilder();
            var residenteExterior = "";
            var ufDiferente = "";

            // Exterior and Nacional filter the partner's city by its foreign flag; these clauses
            // are joined to the ON condition of the CidadeCliente join in both subqueries.
            if (tipoDestino == TipoDestinoMovimentacao.Exterior || tipoDestino == TipoDestinoMovimentacao.Nacional)
                residenteExterior = $@"AND CidadeCliente.X_ESTRANGEIRA = {(tipoDestino == TipoDestinoMovimentacao.Exterior ? 1 : 0)}";

            // Estado and OutroEstado compare the partner's state with the branch's state; any
            // other destination value leaves both strings empty, so no location filter is applied.
            if (tipoDestino == TipoDestinoMovimentacao.Estado || tipoDestino == TipoDestinoMovimentacao.OutroEstado)
                ufDiferente = "AND CidadeCliente.DS_UF " + (tipoDestino == TipoDestinoMovimentacao.Estado ? "=" : "<>") + " TBL_ENDERECO_CIDADES.DS_UF";

            // ISNULL lets a material with entries but no other notes, or the reverse, still count
            // its one side as 0 instead of making the sum NULL. A fixed index replaces each
            // material's own NR_INDICE, so all materials are divided by the same number.
            query.AppendLine("SELECT SUM((ISNULL(OUTRAS_NOTAS.NR_QUANTIDADE,0) + ISNULL(ENTRADAS.NR_QUANTIDADE,0))/" + (valorIndiceFixo == null ? "TBL_MATERIAIS.NR_INDICE" : valorIndiceFixo.ToString()) + ")");
            query.AppendLine("FROM TBL_MATERIAIS");

            #region buscando notas de entradas
            // Grouping by material inside the subquery gives one row per material, so the LEFT
            // JOIN does not multiply TBL_MATERIAIS rows.
            query.AppendLine("LEFT JOIN (SELECT CD_MATERIAL, ");
            query.AppendLine("           SUM(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.NR_QUANTIDADE) AS NR_QUANTIDADE");
            query.AppendLine("           FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            query.AppendLine("           INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA AND");
            query.AppendLine("                                                        TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2");
            query.AppendLine("           INNER JOIN TBL_ENTIDADES EntidadeNota ON EntidadeNota.CD_ENTIDADE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR");
            query.AppendLine("           INNER JOIN TBL_ENDERECO_CIDADES as CidadeCliente ON CidadeCliente.CD_CIDADE = EntidadeNota.CD_CIDADE");
            query.AppendLine("                                              " + residenteExterior);
            query.AppendLine("           INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");
            query.AppendLine("           INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            query.AppendLine("           INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            query.AppendLine("                                              " + ufDiferente);
            // The period filter sits inside each subquery; the outer query has no date filter, so
            // materials outside the period join NULL and add nothing.
            query.AppendLine("           WHERE MONTH(TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO) = " + _mes + " AND" );
            query.AppendLine("                 YEAR(TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO) = " + _ano + " ");
            query.AppendLine("           GROUP BY CD_MATERIAL) ENTRADAS on ENTRADAS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            #endregion
            #region buscando itens
            query.AppendLine("LEFT JOIN (select CD_MATERIAL, ");
            query.AppendLine("                  SUM(TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE) as NR_QUANTIDADE           ");
            query.AppendLine("           FROM TBL_NOTAS_EMITIDAS_ITENS ");
            query.AppendLine("           INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA AND");
            query.AppendLine("                                            TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            query.AppendLine("           INNER JOIN TBL_ENTIDADES EntidadeNota ON EntidadeNota.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            query.AppendLine("           INNER JOIN TBL_ENDERECO_CIDADES as CidadeCliente ON CidadeCliente.CD_CIDADE = EntidadeNota.CD_CIDADE");
            query.AppendLine("                                              " + residenteExterior);
            query.AppendLine("           INNER JOIN TBL_TIPO_DOCUMENTOS ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO AND");
            query.AppendLine("                                          TBL_TIPO_DOCUMENTOS.X_NOTA_COMPRA = 1        ");
            query.AppendLine("           INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            query.AppendLine("           INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            query.AppendLine("           INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            query.AppendLine("                                              " + ufDiferente);
            query.AppendLine("           WHERE MONTH(TBL_NOTAS_EMITIDAS.DT_EMISSAO) = " + _mes + " AND");
            query.AppendLine("                 YEAR(TBL_NOTAS_EMITIDAS.DT_EMISSAO) = " + _ano + "");
            query.AppendLine("           GROUP BY CD_MATERIAL) OUTRAS_NOTAS ON OUTRAS_NOTAS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            #endregion
            // The NCM filter applies to the outer material rows, after both subqueries have been
            // summed.
            query.AppendLine("WHERE TBL_MATERIAIS.CD_NCM IN ("+string.Join(",",ncms.Select(x=>"'"+EscaparTexto(x)+"'"))+")");
            query.AppendLine(RetornarFiltrosProdutosSubgrupos());

            return bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        public decimal RetornarValorSaldoSaidas(TipoDestinoMovimentacao tipoDestinoMovimentacao, string ncm, int? valorIndiceFixo = null, bool ignorarIndice = true)
        {
            // This overload defaults ignorarIndice to true, so by default it sums raw quantity,
            // while the list overload defaults it to false and divides.
            return RetornarValorSaldoSaidas(tipoDestinoMovimentacao, new List<string> { ncm }, valorIndiceFixo, ignorarIndice);
        }

        /// <summary>
        /// Sums the quantity on sales invoice items with status 2 for the given NCMs and month.
        /// </summary>
        public decimal RetornarValorSaldoSaidas(TipoDestinoMovimentacao tipoDestinoMovimentacao, List<string> ncms, int? valorIndiceFixo = null, bool ignorarIndice = false)
        {
            var query = new StringBuilder();
            // Sales divide by the index, like entries and returns. With quantity 120 and index 60,
            // this gives 120/60 = 2, as in the entry query. When ignorarIndice is set, the raw
            // quantity is summed.
            var indice = ignorarIndice ? "" : "/" + (valorIndiceFixo == null ? "TBL_MATERIAIS.NR_INDICE" : valorIndiceFixo.ToString());
            query.AppendLine("SELECT SUM(TBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE" + indice + ")");
            query.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            query.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO AND");
            query.AppendLine("                                    TBL_NOTAS_FATURAMENTO.CD_STATUS = 2");
            
            if (tipoDestinoMovimentacao != TipoDestinoMovimentacao.Todos)
            {
                query.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
                query.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
                query.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
                query.AppendLine("INNER JOIN TBL_ENTIDADES as EntidadeNota ON EntidadeNota.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
                query.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES as CidadeCliente ON CidadeCliente.CD_CIDADE = EntidadeNota.CD_CIDADE AND");
                // Only Estado compares with "="; every other value, including Exterior and
                // Nacional, compares with "<>", so they count invoices to partners in another
                // state.
                query.AppendLine("                                                    CidadeCliente.DS_UF " + (tipoDestinoMovimentacao == TipoDestinoMovimentacao.Estado ? "=" : "<>") + " TBL_ENDERECO_CIDADES.DS_UF");
            }

            query.AppendLine("WHERE TBL_MATERIAIS.CD_NCM IN (" + string.Join(",", ncms.Select(x => "'" + EscaparTexto(x) + "'")) + ") AND");
            query.AppendLine("      MONTH(TBL_NOTAS_FATURAMENTO.DT_EMISSAO) = " + _mes + " AND");
            query.AppendLine("      YEAR(TBL_NOTAS_FATURAMENTO.DT_EMISSAO) = " + _ano);
            query.AppendLine(RetornarFiltrosProdutosSubgrupos());

            return bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        /// <summary>
        /// Sums issued-note items whose document type has one of the listed return types; unlike
        /// entries, there is no destination filter. By default it returns the raw quantity without
        /// dividing by the index.
        /// </summary>
        public decimal RetornarValorSaldoDevolucoes(List<string> ncms, int? valorIndiceFixo = null,bool ignorarIndice = true)
        {
            var query = new StringBuilder();
            var indice = ignorarIndice ? "" : "/" + (valorIndiceFixo == null ? "TBL_MATERIAIS.NR_INDICE" : valorIndiceFixo.ToString());
            query.AppendLine("select SUM(TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE"+indice+") as NR_QUANTIDADE");
            query.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS "); 
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            query.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA AND");
            query.AppendLine("                                 TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            query.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO AND");
            // The return-type list is fixed in the query text, so a change to the accepted return
            // types is made here.
            query.AppendLine("                                  TBL_TIPO_DOCUMENTOS.CD_TIPO_DEVOLUCAO in(1,2,5,6)");
            query.AppendLine("WHERE TBL_MATERIAIS.CD_NCM IN (" + string.Join(",", ncms.Select(x => "'" + EscaparTexto(x) + "'")) + ") AND");
            query.AppendLine("      MONTH(TBL_NOTAS_EMITIDAS.DT_EMISSAO) = " + _mes + " AND");
            query.AppendLine("      YEAR(TBL_NOTAS_EMITIDAS.DT_EMISSAO) = " + _ano);
            query.AppendLine(RetornarFiltrosProdutosSubgrupos());

            return bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        /// <summary>
        /// Sums the net weight of cereal movements divided by each material's index; there is no
        /// fixed-index or raw option here.
        /// </summary>
        public decimal RetornarValorSaldoTickets(TipoOperacao tipoOperacao, string ncm)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT SUM(TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.NR_PESO_LIQUIDO/TBL_MATERIAIS.NR_INDICE)");
            query.AppendLine("FROM TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA");
            query.AppendLine("INNER JOIN TBL_CEREAIS_OPERACOES ON TBL_CEREAIS_OPERACOES.CD_OPERACAO = TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_OPERACAO AND");
            // The operation type is written into the SQL as the number returned by the enum's
            // GetHashCode.
            query.AppendLine("                                    TBL_CEREAIS_OPERACOES.NR_TIPO_OPERACAO = " + tipoOperacao.GetHashCode());
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_PRODUTO");
            query.AppendLine("WHERE TBL_MATERIAIS.CD_NCM = '"+EscaparTexto(ncm)+"' AND");
            query.AppendLine("      TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_STATUS = 2 AND");
            query.AppendLine("      MONTH(TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.DT_EMISSAO) = " + _mes + " AND");
            query.AppendLine("      YEAR(TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.DT_EMISSAO) = " + _ano);
            query.AppendLine(RetornarFiltrosProdutosSubgrupos());

            return bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        /// <summary>
        /// Sums transferred weight divided by the index, dated by the entry date DT_LANCAMENTO.
        /// This query has no status filter, so it counts every transfer in the period.
        /// </summary>
        public decimal RetornarSaldoTransferenciaEntreProdutores(string ncm)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT SUM(NR_PESO/TBL_MATERIAIS.NR_INDICE)");
            query.AppendLine("FROM TBL_CEREAIS_TRANSFERENCIA_PRODUTORES ");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_MATERIAL");
            query.AppendLine("WHERE TBL_MATERIAIS.CD_NCM ='" + EscaparTexto(ncm) + "' AND");
            query.AppendLine("      MONTH(TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DT_LANCAMENTO) = " + _mes + " AND");
            query.AppendLine("      YEAR(TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DT_LANCAMENTO) = " + _ano);
            query.AppendLine(RetornarFiltrosProdutosSubgrupos());

            return bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        /// <summary>
        /// Uses its own month and year arguments instead of the constructor's, and passes a
        /// condition on DT_SALDO to bcd.BuscarPorQueryGerador to load the SaldoAnteriorCdo that
        /// matches.
        /// </summary>
        public SaldoAnteriorCdo BuscarSaldo(int mes, int ano)
        {
            return bcd.BuscarPorQueryGerador<SaldoAnteriorCdo>($"MONTH(DT_SALDO) = {mes} AND YEAR(DT_SALDO) = {ano}");
        }
    }
}
