/*
 * Fills in the ICMS-ST reimbursement value of each item of a sale note or an issued note, using
 * the latest qualifying purchase of the same product. CalcularRessarcimentoICMSST loads the note's
 * items together with the customer's state and tax code, the issuer's state and the rule text of
 * the item's CME. It rewrites that rule into a SQL expression and runs one UPDATE per item over
 * the last-purchase row built by MontarSqlUltimaCompra. The two Buscar...Antigas methods list the
 * notes that carry a rule, one method for sale notes and one for issued notes. All queries go
 * through the shared _repositorioBase, which each of those three entry points creates and disposes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Dapper;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento;

namespace Mivorio.Empresarial.Servico.Faturamento
{
    public class CalculoRessarcimentoICMSST : ServicoBase
    {
        #region Variáveis de Classe

        /// <summary>
        /// Shared by every query method. The private lookups and both Atualiza methods only work
        /// while an entry point has created this repository and not yet disposed it in its finally
        /// block.
        /// </summary>
        private RepositorioBase _repositorioBase;

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Calcular o ressarcimento de icms st de todos os itens de uma nota
        /// </summary>
        /// <param name="codigoLancamento">Código lançamento da nota</param>
        /// <param name="codigoFilial">Filial da nota</param>
        /// <param name="origem">Indica se é nota faturamento ou outras notas</param>
        public void CalcularRessarcimentoICMSST(int codigoLancamento, int codigoFilial, OrigemCalculoRessarcimentoICMSST origem)
        {
            try
            {
                _repositorioBase = new RepositorioBase();

                List<CalculoRessarcimentoItensNota> listaItens;

                // The origin decides which item table is read and which is updated. It also
                // decides whether codigoLancamento is matched against CD_LANCAMENTO or CD_NOTA.
                if (origem == OrigemCalculoRessarcimentoICMSST.NotasVenda)
                {
                    listaItens = BuscarItensVenda(codigoLancamento);
                }
                else
                {
                    listaItens = BuscarItensOutrasNotas(codigoLancamento);
                }

                foreach (CalculoRessarcimentoItensNota item in listaItens)
                {
                    // Trimming first makes a rule made only of blanks count as empty. Such items
                    // are skipped and keep whatever reimbursement columns they already had.
                    item.RegraRessarcimentoNatureza = !String.IsNullOrEmpty(item.RegraRessarcimentoNatureza) ? item.RegraRessarcimentoNatureza.Trim() : item.RegraRessarcimentoNatureza;

                    if (!String.IsNullOrEmpty(item.RegraRessarcimentoNatureza))
                    {
                        // The CME rule is an SQL expression. Removing every "@" turns a token
                        // written as @DS_UF_CLIENTE into DS_UF_CLIENTE, which the next lines
                        // replace. Both state tokens become quoted string literals, and
                        // CD_TRIBUTACAO becomes the customer's tax code as a number.
                        string regraRessarcimento = item.RegraRessarcimentoNatureza.Replace("@", "");
                        regraRessarcimento = regraRessarcimento.Replace("DS_UF_CLIENTE", "'" + item.DescricaoUFCliente + "'");
                        regraRessarcimento = regraRessarcimento.Replace("CD_TRIBUTACAO", item.CodigoTributacaoCliente.ToString());
                        regraRessarcimento = regraRessarcimento.Replace("DS_UF_EMISSOR", "'" + item.DescricaoUFEmissor + "'");

                        //algumas vezes as legislações de ressarcimento estão configuradas sem a multiplicação pela quantidade, com isso os valores retornados são sem a quantidade do item
                        //para corrigir isso estava os campos foram configurados com a multiplicação pela quantidade do item
                        regraRessarcimento = regraRessarcimento.Replace("VL_ICMS_SUBST", " ( ( VL_ICMS_SUBST / CASE WHEN NR_QUANTIDADE_CONVERTIDA > 0 THEN NR_QUANTIDADE_CONVERTIDA ELSE NR_QUANTIDADE END ) * " + item.QuantidadeItem.ToString().Replace(",", ".") + " ) ");
                        // Each expansion divides the purchase value by the purchased quantity and
                        // multiplies it by the quantity on this item. The purchased quantity is
                        // NR_QUANTIDADE_CONVERTIDA when it is above zero, otherwise NR_QUANTIDADE.
                        // For example, VL_ST_GUIA 100 over 10 units with an item quantity of 3
                        // gives (100 / 10) * 3 = 30. ToString follows the current culture, so a
                        // comma is swapped for a dot and 2,5 becomes 2.5.
                        regraRessarcimento = regraRessarcimento.Replace("VL_ST_GUIA", " ( ( VL_ST_GUIA / CASE WHEN NR_QUANTIDADE_CONVERTIDA > 0 THEN NR_QUANTIDADE_CONVERTIDA ELSE NR_QUANTIDADE END ) * " + item.QuantidadeItem.ToString().Replace(",", ".") + " ) ");
                        // VL_ICMS_ULT_CMP is not a column of the purchase row; it becomes the
                        // purchase's VL_ICMS, scaled the same way. String.Replace does not rescan
                        // text it has just inserted, so the column names inside each expansion
                        // stay as they are.
                        regraRessarcimento = regraRessarcimento.Replace("VL_ICMS_ULT_CMP", " ( ( VL_ICMS / CASE WHEN NR_QUANTIDADE_CONVERTIDA > 0 THEN NR_QUANTIDADE_CONVERTIDA ELSE NR_QUANTIDADE END ) * " + item.QuantidadeItem.ToString().Replace(",", ".") + " ) ");

                        // Example: the rule @VL_ICMS_SUBST - @VL_ICMS_ULT_CMP with an item
                        // quantity written as 3 becomes ( ( VL_ICMS_SUBST / CASE ... ) * 3 ) - ( (
                        // VL_ICMS / CASE ... ) * 3 ). Those names are resolved against the
                        // purchase row inside the Atualiza query.
                        if (origem == OrigemCalculoRessarcimentoICMSST.NotasVenda)
                        {
                            this.AtualizaRessarcimentoICMSSTVenda(item, regraRessarcimento, codigoFilial);
                        }
                        else
                        {
                            this.AtualizaRessarcimentoICMSSTOutraNota(item, regraRessarcimento, codigoFilial);
                        }

                    }
                }

                return;

            }
            catch (Exception err)
            {
                throw err;
            }
            finally { _repositorioBase.Dispose(); }
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Reads the items of one sale note, with their customer, CME rule and issuing branch,
        /// through inner joins. An item lacking any joined row (customer city, CME, branch, branch
        /// entity or its city) is not returned and is not recalculated. The aliases are the
        /// property names the calculation reads.
        /// </summary>
        private List<CalculoRessarcimentoItensNota> BuscarItensVenda(int codigoLancamento)
        {
            StringBuilder query = new StringBuilder();
            query.Append(" SELECT ITEM.CD_ITEM AS CodigoItem, ITEM.CD_MATERIAL AS CodigoProduto, ITEM.CD_LANCAMENTO AS CodigoLancamento, ITEM.NR_QUANTIDADE AS QuantidadeItem, NOTA.CD_CLIENTE AS CodigoCliente, ");
            query.Append(" CLIENTE.CD_TRIBUTACAO CodigoTributacaoCliente, CIDADE.DS_UF DescricaoUFCliente, NATUREZA.DS_REGRA_RESSARCIMENTO_ICMS_ST RegraRessarcimentoNatureza, NOTA.DT_EMISSAO as DataEmissaoNota, ");
            query.Append(" CIDADEFILIAL.DS_UF DescricaoUFEmissor ");
            query.Append(" FROM TBL_NOTAS_FATURAMENTO_ITENS ITEM ");
            query.Append(" INNER JOIN TBL_NOTAS_FATURAMENTO NOTA ON NOTA.CD_LANCAMENTO = ITEM.CD_LANCAMENTO ");
            query.Append(" INNER JOIN TBL_ENTIDADES CLIENTE ON CLIENTE.CD_ENTIDADE = NOTA.CD_CLIENTE ");
            query.Append(" INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = CLIENTE.CD_CIDADE ");
            query.Append(" INNER JOIN TBL_CME NATUREZA ON NATUREZA.CD_CME = ITEM.CD_CME ");
            query.Append(" INNER JOIN TBL_EMPRESAS_FILIAIS FILIAL ON FILIAL.CD_FILIAL = NOTA.CD_FILIAL ");
            query.Append(" INNER JOIN TBL_ENTIDADES ENTIDADEFILIAL ON ENTIDADEFILIAL.CD_ENTIDADE = FILIAL.CD_ENTIDADE ");
            query.Append(" INNER JOIN TBL_ENDERECO_CIDADES CIDADEFILIAL ON CIDADEFILIAL.CD_CIDADE = ENTIDADEFILIAL.CD_CIDADE ");
            query.Append(string.Format(" WHERE ITEM.CD_LANCAMENTO = {0} ", codigoLancamento));

            return _repositorioBase.BuscarTodosPorQuery<CalculoRessarcimentoItensNota>(query.ToString()).ToList();
        }

        /// <summary>
        /// Same shape as BuscarItensVenda over issued notes, using NOTA.CD_ENTIDADE as the
        /// customer. CD_NOTA is aliased to CodigoLancamento so both origins fill the same property.
        /// </summary>
        private List<CalculoRessarcimentoItensNota> BuscarItensOutrasNotas(int codigoLancamento)
        {
            StringBuilder query = new StringBuilder();
            query.Append(" SELECT ITEM.CD_ITEM AS CodigoItem, ITEM.CD_MATERIAL AS CodigoProduto, ITEM.CD_NOTA AS CodigoLancamento, ITEM.NR_QUANTIDADE AS QuantidadeItem, NOTA.CD_ENTIDADE AS CodigoCliente, ");
            query.Append(" CLIENTE.CD_TRIBUTACAO CodigoTributacaoCliente, CIDADE.DS_UF DescricaoUFCliente, NATUREZA.DS_REGRA_RESSARCIMENTO_ICMS_ST RegraRessarcimentoNatureza, NOTA.DT_EMISSAO as DataEmissaoNota, ");
            query.Append(" CIDADEFILIAL.DS_UF DescricaoUFEmissor ");
            query.Append(" FROM TBL_NOTAS_EMITIDAS_ITENS ITEM ");
            query.Append(" INNER JOIN TBL_NOTAS_EMITIDAS NOTA ON NOTA.CD_NOTA = ITEM.CD_NOTA ");
            query.Append(" INNER JOIN TBL_ENTIDADES CLIENTE ON CLIENTE.CD_ENTIDADE = NOTA.CD_ENTIDADE ");
            query.Append(" INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = CLIENTE.CD_CIDADE ");
            query.Append(" INNER JOIN TBL_CME NATUREZA ON NATUREZA.CD_CME = ITEM.CD_CME ");
            query.Append(" INNER JOIN TBL_EMPRESAS_FILIAIS FILIAL ON FILIAL.CD_FILIAL = NOTA.CD_FILIAL ");
            query.Append(" INNER JOIN TBL_ENTIDADES ENTIDADEFILIAL ON ENTIDADEFILIAL.CD_ENTIDADE = FILIAL.CD_ENTIDADE ");
            query.Append(" INNER JOIN TBL_ENDERECO_CIDADES CIDADEFILIAL ON CIDADEFILIAL.CD_CIDADE = ENTIDADEFILIAL.CD_CIDADE ");
            query.Append(string.Format(" WHERE ITEM.CD_NOTA = {0} ", codigoLancamento));

            return _repositorioBase.BuscarTodosPorQuery<CalculoRessarcimentoItensNota>(query.ToString()).ToList();
        }

        /// <summary>
        /// Writes one sale item's reimbursement value and the purchase item and entry it came from.
        /// The rule is placed in a SELECT over the derived table r, so the column names in it refer
        /// to the last-purchase row.
        /// </summary>
        public void AtualizaRessarcimentoICMSSTVenda(CalculoRessarcimentoItensNota item, string regraRessarcimento, int codigoFilial)
        {
            StringBuilder query = new StringBuilder();
            query.Append(" UPDATE TBL_NOTAS_FATURAMENTO_ITENS SET ");
            query.Append(" VL_RESSARCIMENTO_ICMS_SUBST = UltimaCompra.ValorRessarcimento, ");
            query.Append(" CD_ITEM_NOTA_ENTRADA_RESSARCIMENTO = UltimaCompra.CodigoItem, ");
            query.Append(" CD_NOTA_ENTRADA_RESSARCIMENTO = UltimaCompra.CodigoNota ");
            query.Append(" FROM ( ");
            query.Append(string.Format(" SELECT {0} AS ValorRessarcimento, CD_ITEM as CodigoItem, CD_ENTRADA as CodigoNota ", regraRessarcimento));
            // The branch passed by the caller, not one read from the note, limits which purchases
            // count.
            query.Append(string.Format(" FROM ( {0} ) as r ", MontarSqlUltimaCompra(item.DataEmissaoNota, item.CodigoProduto, codigoFilial)));
            query.Append(" ) as UltimaCompra ");
            // If no purchase qualifies, UltimaCompra is empty and the UPDATE changes no row,
            // leaving earlier values in place. UltimaCompra exposes only aliased columns, so
            // CD_ITEM here refers to the item table being updated.
            query.Append(string.Format(" WHERE CD_ITEM = {0} ", item.CodigoItem));
            query.Append(string.Format(" AND CD_LANCAMENTO = {0} ", item.CodigoLancamento));

            _repositorioBase.Query(query.ToString());
        }

        /// <summary>
        /// Same statement as AtualizaRessarcimentoICMSSTVenda against TBL_NOTAS_EMITIDAS_ITENS.
        /// Here the item's CodigoLancamento is compared with CD_NOTA.
        /// </summary>
        public void AtualizaRessarcimentoICMSSTOutraNota(CalculoRessarcimentoItensNota item, string regraRessarcimento, int codigoFilial)
        {
            StringBuilder query = new StringBuilder();
            query.Append(" UPDATE TBL_NOTAS_EMITIDAS_ITENS SET ");
            query.Append(" VL_RESSARCIMENTO_ICMS_SUBST = UltimaCompra.ValorRessarcimento, ");
            query.Append(" CD_ITEM_NOTA_ENTRADA_RESSARCIMENTO = UltimaCompra.CodigoItem, ");
            query.Append(" CD_NOTA_ENTRADA_RESSARCIMENTO = UltimaCompra.CodigoNota ");
            query.Append(" FROM ( ");
            query.Append(string.Format(" SELECT {0} AS ValorRessarcimento, CD_ITEM as CodigoItem, CD_ENTRADA as CodigoNota ", regraRessarcimento));
            query.Append(string.Format(" FROM ( {0} ) as r ", MontarSqlUltimaCompra(item.DataEmissaoNota, item.CodigoProduto, codigoFilial)));
            query.Append(" ) as UltimaCompra ");
            query.Append(string.Format(" WHERE CD_ITEM = {0} ", item.CodigoItem));
            query.Append(string.Format(" AND CD_NOTA = {0} ", item.CodigoLancamento));

            _repositorioBase.Query(query.ToString());
        }

        /// <summary>
        /// Montar SQL da última compra de um produto
        /// </summary>
        /// <param name="dataReferencia">Data de referência</param>
        /// <param name="codigoProduto">Código do produto</param>
        private string MontarSqlUltimaCompra(DateTime dataReferencia, int codigoProduto, int codigoFilial)
        {
            // Picks the most recent purchase entry line (TOP 1 by DT_ENTRADA descending) that
            // matches all of the following: the product, the given branch, an entry date on or
            // before the reference date, CD_STATUS = 2, no link to a returned note, and a positive
            // VL_ICMS_SUBST or VL_ST_GUIA. Entries with the same DT_ENTRADA are tied, and the
            // order between them is not fixed. The selected columns are the only ones a rule can
            // reference.
            StringBuilder query = new StringBuilder("");
            query.Append(" SELECT TOP 1 ITEM.CD_ITEM, ITEM.CD_ENTRADA, ITEM.VL_ICMS, ITEM.VL_ICMS_SUBST, ITEM.VL_ST_GUIA, ITEM.AL_ICMS, ITEM.AL_ICMS_SUBST, ITEM.AL_MARGEM_SUBST, ITEM.NR_QUANTIDADE_CONVERTIDA, ITEM.NR_QUANTIDADE ");
            query.Append(" FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ITEM ");
            query.Append(" INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTA ON NOTA.CD_ENTRADA = ITEM.CD_ENTRADA ");
            // The date is written as yyyyMMdd HH:mm:ss, which includes the time. A sale emitted at
            // 15:30 therefore counts a purchase entered at 09:00 the same day.
            query.Append(string.Format(" WHERE NOTA.DT_ENTRADA <= '{0}' AND ITEM.CD_MATERIAL = {1} ", dataReferencia.ToString("yyyyMMdd HH:mm:ss"), codigoProduto));
            query.Append(string.Format(" AND NOTA.CD_FILIAL = {0} AND NOTA.CD_STATUS = 2 ", codigoFilial));
            query.Append(" AND NOTA.CD_NOTA_EMITIDA_DEVOLUCAO IS NULL AND NOTA.CD_NOTA_FATURAMENTO_DEVOLUCAO IS NULL ");
            query.Append(" AND (ITEM.VL_ICMS_SUBST > 0 OR ITEM.VL_ST_GUIA > 0) ");
            query.Append(" ORDER BY NOTA.DT_ENTRADA DESC ");

            return query.ToString();
        }

        /// <summary>
        /// Lists the distinct sale notes, with their branch, that have at least one item whose CME
        /// has a rule. DISTINCT collapses the one-row-per-item join.
        /// </summary>
        public List<Object> BuscarNotasVendaAntigasCalcularRessarcimento(DateTime dataInicial, DateTime dataFinal, int codigoEmpresa, int codigoFilial)
        {
            try
            {
                _repositorioBase = new RepositorioBase();
                StringBuilder query = new StringBuilder();
                query.Append(" SELECT DISTINCT NOTA.CD_LANCAMENTO AS CodigoNota, NOTA.CD_FILIAL As CodigoFilial");
                query.Append(" FROM TBL_NOTAS_FATURAMENTO NOTA ");
                query.Append(" INNER JOIN TBL_NOTAS_FATURAMENTO_ITENS ITEM ON NOTA.CD_LANCAMENTO = ITEM.CD_LANCAMENTO ");
                query.Append(" INNER JOIN TBL_CME NATUREZA ON NATUREZA.CD_CME = ITEM.CD_CME ");
                query.Append(" WHERE NATUREZA.DS_REGRA_RESSARCIMENTO_ICMS_ST IS NOT NULL ");

                // The period applies only when both dates are set; if either is DateTime.MinValue,
                // no date filter is added. BETWEEN is inclusive, so a final date at 00:00:00
                // leaves out notes emitted later that day.
                if (dataInicial != DateTime.MinValue && dataFinal != DateTime.MinValue)
                {
                    query.Append(string.Format(" AND NOTA.DT_EMISSAO BETWEEN '{0}' AND '{1}' ", dataInicial.ToString("yyyyMMdd HH:mm:ss"), dataFinal.ToString("yyyyMMdd HH:mm:ss")));
                }
                // A code of zero or below adds no company filter; the branch check below works the
                // same way.
                if (codigoEmpresa > 0)
                {
                    query.Append(string.Format(" AND NOTA.CD_EMPRESA = {0} ", codigoEmpresa));
                }
                if (codigoFilial > 0)
                {
                    query.Append(string.Format(" AND NOTA.CD_FILIAL = {0} ", codigoFilial));
                }

                return _repositorioBase.BuscarTodosPorQuery<Object>(query.ToString()).ToList();
            }
            catch (Exception err)
            {
                throw err;
            }
            finally { _repositorioBase.Dispose(); }
        }

        /// <summary>
        /// Same listing for issued notes keyed by CD_NOTA. It keeps only document types whose
        /// CD_OPERACAO is 2, and its date, company and branch filters follow the rules of the
        /// sale-note listing.
        /// </summary>
        public List<Object> BuscarOutrasNotasAntigasCalcularRessarcimento(DateTime dataInicial, DateTime dataFinal, int codigoEmpresa, int codigoFilial)
        {
            try
            {
                _repositorioBase = new RepositorioBase();
                StringBuilder query = new StringBuilder();
                query.Append(" SELECT DISTINCT NOTA.CD_NOTA AS CodigoNota, NOTA.CD_FILIAL As CodigoFilial ");
                query.Append(" FROM TBL_NOTAS_EMITIDAS NOTA ");
                query.Append(" INNER JOIN TBL_NOTAS_EMITIDAS_ITENS ITEM ON NOTA.CD_NOTA = ITEM.CD_NOTA ");
                query.Append(" INNER JOIN TBL_CME NATUREZA ON NATUREZA.CD_CME = ITEM.CD_CME ");
                query.Append(" INNER JOIN TBL_TIPO_DOCUMENTOS TIPODOCUMENTO ON TIPODOCUMENTO.CD_TIPODOCUMENTO = NOTA.CD_TIPODOCUMENTO ");
                query.Append(" WHERE NATUREZA.DS_REGRA_RESSARCIMENTO_ICMS_ST IS NOT NULL ");
                query.Append(" AND TIPODOCUMENTO.CD_OPERACAO = 2 ");

                if (dataInicial != DateTime.MinValue && dataFinal != DateTime.MinValue)
                {
                    query.Append(string.Format(" AND NOTA.DT_EMISSAO BETWEEN '{0}' AND '{1}' ", dataInicial.ToString("yyyyMMdd HH:mm:ss"), dataFinal.ToString("yyyyMMdd HH:mm:ss")));
                }
                if (codigoEmpresa > 0)
                {
                    query.Append(string.Format(" AND NOTA.CD_EMPRESA = {0} ", codigoEmpresa));
                }
                if (codigoFilial > 0)
                {
                    query.Append(string.Format(" AND NOTA.CD_FILIAL = {0} ", codigoFilial));
                }

                return _repositorioBase.BuscarTodosPorQuery<Object>(query.ToString()).ToList();
            }
            catch (Exception err)
            {
                throw err;
            }
            finally { _repositorioBase.Dispose(); }
        }

        #endregion
    }
}
