/*
 * Reads and writes grain weighing tickets and the quality discounts recorded against them, all
 * through the one IRepositorioBase kept in _respositorioBase. Public methods either pass a filter
 * condition to the base's Gerador calls or hand it full SQL text, some assembled by the private
 * builders in the QUERY region, with argument values formatted straight into that text. Discount
 * grading works as a pair: VerificarExistenciaDesconto and GravarDescontoPesagem filter the
 * discount-table view by the same discount, product, grade range, description, branch and optional
 * variety. So the check tells whether the INSERT...SELECT would find a row to copy. Once recorded,
 * a ticket's discounts are read back by ObterDadosDescontoTicket or ObterTodosDescontos, and
 * written back through Alterar or ExcluirGerador.
 */
namespace Mivorio.Empresarial.Repositorio.Cereais
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Entities;
    using Entities.Cereais;
    using Entities.Faturamento.OutrasNotas;
    using Entities.Cereais.Contratos;
    using Mapper;
    using Mivorio.Empresarial.DBO;
    using Entities.Entidades;

    public class PesagemRepositorio
    {
        #region ATRIBUTOS

        /// <summary>
        /// Every query and write in the class goes through this instance; the class keeps no other
        /// state between calls.
        /// </summary>
        private readonly IRepositorioBase _respositorioBase;

        #endregion

        #region CONSTRUTORES

        public PesagemRepositorio()
        {
            // With no argument the repository uses the shared base from
            // RepositorioBaseEmpresarial.ObterInstancia; the other constructor takes one from the
            // caller.
            this._respositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public PesagemRepositorio(IRepositorioBase repositorioBase)
        {
            this._respositorioBase = repositorioBase;
        }
        #endregion

        #region METODOS

        /// <summary>
        /// Looks for the discount-table row whose grade range holds grau, first limited to the
        /// ticket's variety and, if that finds nothing, again for product and discount alone.
        /// </summary>
        public TabelaDesconto ObterTabelaDesconto(decimal grau, TicketPesagem ticket, int codigoDesconto)
        {
            // grau is written with two decimals and any comma turned into a dot, so 12.5 becomes
            // 12,50 under a comma-decimal culture and then 12.50 in the SQL. When CodigoVariedade
            // has no value the tail is a blank, so this query already has the fallback's filter.
            TabelaDesconto tabelaPorCultura = this._respositorioBase.BuscarPorQuery<TabelaDesconto>(string.Format("{0} WHERE CD_MATERIAL = {1} AND CD_DESCONTO = {2} AND {3} BETWEEN NR_GRAU AND NR_GRAU_FINAL {4}",
                new GeradorSql().GerarSqlSelecaoControles<TabelaDesconto>(),ticket.CodigoProduto, codigoDesconto, grau.ToString("N2").Replace(",","."), ticket.CodigoVariedade.HasValue ? string.Format("AND CD_VARIEDADE = {0}", ticket.CodigoVariedade) : " "));

            // Runs only when the first query returned null and drops the CD_VARIEDADE filter, so a
            // row of any variety for that product and discount can be returned.
            return tabelaPorCultura ?? this._respositorioBase.BuscarPorQuery<TabelaDesconto>(string.Format("{0} WHERE CD_MATERIAL = {1} AND CD_DESCONTO = {2} AND {3} BETWEEN NR_GRAU AND NR_GRAU_FINAL",
                new GeradorSql().GerarSqlSelecaoControles<TabelaDesconto>(), ticket.CodigoProduto, codigoDesconto, grau.ToString("N2").Replace(",", ".")));
        }

        /// <summary>
        /// Matches material and discount only, with no grade range, so when several grade rows
        /// exist the base decides which one comes back.
        /// </summary>
        public TabelaDesconto ObterTabelaDesconto(int codigoMaterial, int codigoDesconto)
        {
            TabelaDesconto tabelaPorCultura = this._respositorioBase.BuscarPorQueryGerador<TabelaDesconto>(string.Format("CD_MATERIAL = {0} AND CD_DESCONTO = {1}", codigoMaterial, codigoDesconto));

            return tabelaPorCultura;
        }

        /// <summary>
        /// Same filter as ObterDesconto below; both return the Desconto registered under that code.
        /// </summary>
        public Desconto ObterDadosDesconto(int codigoDesconto)
        {
            return this._respositorioBase.BuscarPorQueryGerador<Desconto>(string.Format("CD_DESCONTO = {0}", codigoDesconto));
        }

        public List<DadosDescontoTicket> ObterDadosDescontoTicket(int codigoTicket)
        {
            return this._respositorioBase.BuscarTodosPorQuery<DadosDescontoTicket>(this.RetornarSqlConsultaDadosDescontoTicket(codigoTicket)).ToList();
        }

        /// <summary>
        /// Finds the row already recorded for one ticket and one discount code.
        /// </summary>
        public TicketPesagemDesconto ObterDescontoTicket(int codigoTicket, int codigoDesconto)
        {
            return this._respositorioBase.BuscarPorQueryGerador<TicketPesagemDesconto>(string.Format("CD_TICKET_PESAGEM = {0} AND CD_DESCONTO = {1}", codigoTicket, codigoDesconto));
        }

        public Desconto ObterDesconto(int codigoDesconto)
        {
            return this._respositorioBase.BuscarPorQueryGerador<Desconto>(string.Format("CD_DESCONTO = {0}", codigoDesconto));
        }

        public void RemoverDesconto(TicketPesagemDesconto desconto)
        {
            this._respositorioBase.ExcluirGerador<TicketPesagemDesconto>(desconto, "");
        }

        /// <summary>
        /// Returns every ticket whose CD_CONTRATO equals the given contract code.
        /// </summary>
        public IEnumerable<TicketPesagem> ObterTicketsPesagemContratoRcv(int codigoContrato)
        {
            return this._respositorioBase.BuscarTodosPorQuery<TicketPesagem>(string.Format("{0} WHERE CD_CONTRATO = {1}", new GeradorSql().GerarSqlSelecaoControles<TicketPesagem>(), codigoContrato));
        }

        /// <summary>
        /// True when the builder's query yields a code above zero, that is, when the view holds a
        /// row that GravarDescontoPesagem would copy for the same arguments.
        /// </summary>
        public bool VerificarExistenciaDesconto(TicketPesagem ticketPesagem, decimal grauConsiderado, int codigoDesconto, int codigoFilial, string descricaoDesconto)
        {
            return _respositorioBase.BuscarPorQuery<int>(this.RetornarSqlConsultaDescontoPesagem(ticketPesagem, grauConsiderado, codigoDesconto, codigoFilial, descricaoDesconto)) > 0;
        }

        public int GravarTicket(TicketPesagem ticketPesagem)
        {
            return this._respositorioBase.InserirGerador<TicketPesagem>(ticketPesagem);
        }

        /// <summary>
        /// Filters on material only, so with several discount tables for a product the base decides
        /// which one is returned.
        /// </summary>
        public TabelaDesconto ObterTabelaDesconto(int codigoProduto)
        {
            return this._respositorioBase.BuscarPorQueryGerador<TabelaDesconto>(string.Format("CD_MATERIAL = {0}", codigoProduto));
        }

        /// <summary>
        /// The tax, SENAR and note values are not read from the database; the builder writes them
        /// into the query as constants next to the item view's columns.
        /// </summary>
        public OutrasNotasItem RetornarItemOutrasNotas(int codigoNota, int codigoFilial, int codigoUsuario, string informacaoAdicional, int unidadeConversao, int codigoTicket, /* SENAR */ decimal valorSenar, decimal aliquotaSenar, string cdCstIbsCbs, string cdClassificacaoTribIbsCbs)
        {
            return this._respositorioBase.BuscarPorQuery<OutrasNotasItem>(this.RetornarSqlConsultaItemOutrasNotas(codigoNota, codigoFilial, codigoUsuario, informacaoAdicional, unidadeConversao, codigoTicket, valorSenar, aliquotaSenar, cdCstIbsCbs, cdClassificacaoTribIbsCbs));
        }

        public void AlterarTicket(TicketPesagem ticketPesagem)
        {
            this._respositorioBase.Alterar<TicketPesagem>(ticketPesagem, "");
        }

        public ClienteInscricaoProdutor ObterClienteInscricaoProdutor(int codigoEntidade)
        {
            return this._respositorioBase.BuscarPorQuery<ClienteInscricaoProdutor>(
                string.Format(
                    "{0} WHERE CD_ID = {1}",
                    new GeradorSql().GerarSqlSelecaoControles<ClienteInscricaoProdutor>(),
                    codigoEntidade));
        }

        public TicketPesagem ObterTicketPesagem(double codigoTicket)
        {
            return this._respositorioBase.BuscarPorQueryGerador<TicketPesagem>(string.Format("CD_LANCAMENTO = {0}", codigoTicket));
        }

        public Desconto ObterDescontoPorDescricao(string descricaoDesconto)
        {
            // Apostrophes are doubled so the description stays inside the SQL literal; a null
            // description gives DS_DESCONTO = '' because concatenating null adds nothing.
            return this._respositorioBase.BuscarPorQueryGerador<Desconto>("DS_DESCONTO = '" + descricaoDesconto?.Replace("'", "''") + "'");
        }

        public int? ObterCodigoTabelaContabilTipoDocumentoTicket(TicketPesagem ticketPesagem)
        {
            return this._respositorioBase.BuscarPorQuery<int?>(this.RetornarSqlConsultaCodigoTabelaContabilTipoDocumento(ticketPesagem));
        }

        public int? ObterCodigoTabelaContabilTipoDocumento(int codigoTipoDocumento, string codigoProduto)
        {
            // Unlike the ticket overload, this goes straight to the product table by document type
            // and product code, without the entry-note view.
            return this._respositorioBase.BuscarPorQuery<int?>(this.RetornarSqlConsultaCodigoTabelaContabilTipoDocumentoProduto(codigoTipoDocumento, codigoProduto));
        }

        public int GravarDescontoPesagem(TicketPesagem ticket, TabelaDesconto tabelaDesconto, decimal? percentualDescontoGrau, decimal grauConsiderado, decimal grauInformado, int codigoDesconto, int codigoFilial, string descricaoDesconto, bool importado)
        {
            // Copies the matched view row into the ticket's discount table in one INSERT...SELECT;
            // if no view row matches, the SELECT is empty and nothing is inserted. tabelaDesconto
            // must not be null, as its tolerance is read while the SQL is built.
            return this._respositorioBase.Inserir(this.RetornarSqlInclusaoDescontoPesagem(ticket, tabelaDesconto, percentualDescontoGrau, grauConsiderado, grauInformado, codigoDesconto, codigoFilial, descricaoDesconto, importado));
        }

        #region QUERY

        /// <summary>
        /// Lists each discount recorded for a ticket, joined to TBL_CEREAIS_DESCONTOS, in CD_ID
        /// order; the aliases name the values as they are read into DadosDescontoTicket.
        /// </summary>
        private string RetornarSqlConsultaDadosDescontoTicket(int codigoTicket)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("SELECT TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.CD_DESCONTO AS Codigo, ");
            sqlComando.AppendLine("       TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.DS_DESCONTO AS DescricaoDesconto, ");
            sqlComando.AppendLine("       TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.VL_PERCENTUAL_DESCONTO AS ValorPercentualDesconto, ");
            sqlComando.AppendLine("       NR_GRAU_CONSIDERADO AS NumeroGrauConsiderado, ");
            sqlComando.AppendLine("       TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.NR_GRAU AS NumeroGrau, ");
            sqlComando.AppendLine("       VL_DESCONTO AS ValorDesconto, ");
            sqlComando.AppendLine("       TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.NR_TOLERANCIA AS NumeroTolerancia, ");
            sqlComando.AppendLine("       DS_REGRA_BASE AS DescricaoRegraBase, ");
            sqlComando.AppendLine("       X_ORIGEM_ARQUIVO AS OrigemArquivo, ");
            // Every row comes back with Remover set to 1, a constant rather than a stored column.
            sqlComando.AppendLine("       1   AS Remover ");
            sqlComando.AppendLine("FROM   TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS ");
            sqlComando.AppendLine("INNER JOIN TBL_CEREAIS_DESCONTOS ON TBL_CEREAIS_DESCONTOS.CD_DESCONTO = TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.CD_DESCONTO ");
            sqlComando.AppendLine(string.Format("WHERE  CD_TICKET_PESAGEM = {0} ", codigoTicket));
            sqlComando.AppendLine("ORDER BY TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS.CD_ID");

            return sqlComando.ToString();
        }

        /// <summary>
        /// Returns the ticket's discount rows as TicketPesagemDesconto, the type that
        /// RemoverDesconto, AtualizaDescricaoRegraBase and AtulizarValorDesconto take back.
        /// </summary>
        public List<TicketPesagemDesconto> ObterTodosDescontos(TicketPesagem ticket)
        {
            return this._respositorioBase.BuscarTodosPorQueryGerador<TicketPesagemDesconto>(string.Format("CD_TICKET_PESAGEM = {0}", ticket.Codigo)).ToList();
        }

        /// <summary>
        /// One row comes back per matching entry in TBL_CEREAIS_CADASTRO_DESCONTOS, so a discount
        /// with several entries yields several items.
        /// </summary>
        public List<DadosDescontoCereais> ObterRegraBaseDesconto(int codigoDesconto)
        {
            return this._respositorioBase.BuscarTodosPorQuery<DadosDescontoCereais>(this.RetornarSqlConsultaDadosDesconto(codigoDesconto)).ToList();
        }

        /// <summary>
        /// Sends the whole entity to Alterar, the same call AtulizarValorDesconto makes; what is
        /// written is whatever the caller set on it.
        /// </summary>
        public void AtualizaDescricaoRegraBase(TicketPesagemDesconto desconto)
        {
            this._respositorioBase.Alterar<TicketPesagemDesconto>(desconto, "");
        }

        public void AtulizarValorDesconto(TicketPesagemDesconto desconto)
        {
            this._respositorioBase.Alterar<TicketPesagemDesconto>(desconto, "");
        }

        /// <summary>
        /// The WHERE clause below matches RetornarSqlConsultaDescontoPesagem clause for clause, so
        /// a true result from VerificarExistenciaDesconto means this insert finds a row.
        /// </summary>
        private string RetornarSqlInclusaoDescontoPesagem(TicketPesagem ticket, TabelaDesconto tabelaDesconto, decimal? percentualDescontoGrau, decimal grauConsiderado, decimal grauInformado, int codigoDesconto, int _codigoFilial, string descricaoDesconto, bool importado)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("INSERT INTO TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA_DESCONTOS ");
            sqlComando.AppendLine("            (CD_DESCONTO, ");
            sqlComando.AppendLine("             DS_DESCONTO, ");
            sqlComando.AppendLine("             VL_PERCENTUAL_DESCONTO, ");
            sqlComando.AppendLine("             NR_GRAU, ");
            sqlComando.AppendLine("             VL_DESCONTO, ");
            sqlComando.AppendLine("             CD_TICKET_PESAGEM, ");
            sqlComando.AppendLine("             NR_TOLERANCIA, ");
            sqlComando.AppendLine("             NR_GRAU_CONSIDERADO, ");
            sqlComando.AppendLine("             X_ORIGEM_ARQUIVO) ");
            // TOP 1 keeps the insert to a single row even when several view rows pass the filter.
            sqlComando.AppendLine("SELECT TOP 1 ");
            sqlComando.AppendLine("       CTD.CD_DESCONTO, ");
            sqlComando.AppendLine("       CTD.DS_DESCONTO, ");
            // A null percentage is written as NULL in the SELECT list.
            sqlComando.AppendLine("       " + (percentualDescontoGrau.HasValue ? percentualDescontoGrau.Value.ToString().Replace(",", ".") : "NULL") + ", ");
            // NR_GRAU takes the grade as informed, while NR_GRAU_CONSIDERADO and the range test
            // use the considered grade. Decimals go through ToString() and then comma to dot, so
            // 14.5 prints as 14,5 under a comma-decimal culture and lands as 14.5.
            sqlComando.AppendLine("       " + grauInformado.ToString().Replace(",", ".") + ", ");
            // VL_DESCONTO is always inserted as 0.
            sqlComando.AppendLine("       0, ");
            // The ticket code is cast to long, so any fractional part is dropped before it is
            // written.
            sqlComando.AppendLine(string.Format("       {0}, ", (long)ticket.Codigo));
            // Tolerance comes from the tabelaDesconto argument, not from the matched view row.
            sqlComando.AppendLine("       " + tabelaDesconto.ValorTolerancia.ToString().Replace(",", ".") + ", ");
            sqlComando.AppendLine("       " + grauConsiderado.ToString().Replace(",", ".") + ", ");
            // importado is stored in X_ORIGEM_ARQUIVO as 1 or 0.
            sqlComando.AppendLine(string.Format("       {0} ", importado ? 1 : 0));
            sqlComando.AppendLine("FROM   SEL_CEREAIS_TABELAS_DESCONTOS AS CTD ");
            sqlComando.AppendLine("       INNER JOIN TBL_CEREAIS_DESCONTOS AS TD ");
            sqlComando.AppendLine("               ON CTD.CD_DESCONTO = TD.CD_DESCONTO ");
            sqlComando.AppendLine(string.Format("WHERE  TD.CD_DESCONTO = {0} ", codigoDesconto));
            sqlComando.AppendLine(string.Format("       AND CTD.CD_MATERIAL = {0} ", ticket.CodigoProduto));
            sqlComando.AppendLine("       AND " + grauConsiderado.ToString().Replace(",", ".") + " BETWEEN NR_GRAU AND NR_GRAU_FINAL ");
            // Same quoting as ObterDescontoPorDescricao: apostrophes doubled, and a null
            // description becomes an empty literal.
            sqlComando.AppendLine("       AND CTD.DS_DESCONTO = '" + descricaoDesconto?.Replace("'", "''") + "' ");
            sqlComando.AppendLine(string.Format("       AND CD_FILIAL = {0} ", _codigoFilial));
            // The variety filter is added only when the ticket has one; otherwise rows of any
            // variety can match.
            sqlComando.AppendLine("       " + (ticket.CodigoVariedade.HasValue ? string.Format("AND CD_VARIEDADE = {0}", ticket.CodigoVariedade) : ""));

            return sqlComando.ToString();
        }

        /// <summary>
        /// Selects only CTD.CD_DESCONTO, which VerificarExistenciaDesconto reads as an int and
        /// compares with zero.
        /// </summary>
        public string RetornarSqlConsultaDescontoPesagem(TicketPesagem ticket, decimal grauConsiderado, int codigoDesconto, int _codigoFilial, string descricaoDesconto)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("SELECT CTD.CD_DESCONTO ");
            sqlComando.AppendLine("FROM   SEL_CEREAIS_TABELAS_DESCONTOS AS CTD ");
            sqlComando.AppendLine("       INNER JOIN TBL_CEREAIS_DESCONTOS AS TD ");
            sqlComando.AppendLine("               ON CTD.CD_DESCONTO = TD.CD_DESCONTO ");
            sqlComando.AppendLine(string.Format("WHERE  TD.CD_DESCONTO = {0} ", codigoDesconto));
            sqlComando.AppendLine(string.Format("       AND CTD.CD_MATERIAL = {0} ", ticket.CodigoProduto));
            sqlComando.AppendLine("       AND " + grauConsiderado.ToString().Replace(",", ".") + " BETWEEN NR_GRAU AND NR_GRAU_FINAL ");
            sqlComando.AppendLine("       AND CTD.DS_DESCONTO = '" + descricaoDesconto?.Replace("'", "''") + "' ");
            sqlComando.AppendLine(string.Format("       AND CD_FILIAL = {0} ", _codigoFilial));
            sqlComando.AppendLine("       " + (ticket.CodigoVariedade.HasValue ? string.Format("AND CD_VARIEDADE = {0}", ticket.CodigoVariedade) : ""));

            return sqlComando.ToString();
        }

        /// <summary>
        /// Joins the discount to its registration entries to give, per entry, the base discount,
        /// the sign and the weight flag.
        /// </summary>
        private string RetornarSqlConsultaDadosDesconto(int codigoDesconto)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("SELECT TCD.CD_DESCONTO AS CodigoDesconto, ");
            sqlComando.AppendLine("       DS_DESCONTO AS DescricaoDesconto, ");
            sqlComando.AppendLine("       X_UTILIZA_PESO AS UtilizaPeso, ");
            sqlComando.AppendLine("       CD_USUARIO AS CodigoUsuarioCadastrou, ");
            sqlComando.AppendLine("       CD_USUARIOAT AS CodigoUsuarioAtualizou, ");
            sqlComando.AppendLine("       DT_ATUALIZACAO AS DataAtualizacao, ");
            sqlComando.AppendLine("       DT_CADASTRO AS DataCadastro, ");
            sqlComando.AppendLine("       CD_DESCONTO_BASE AS CodigoDescontoBase, ");
            sqlComando.AppendLine("       NR_SINAL AS NumeroSinal ");
            sqlComando.AppendLine("FROM TBL_CEREAIS_DESCONTOS AS TCD");
            sqlComando.AppendLine("INNER JOIN TBL_CEREAIS_CADASTRO_DESCONTOS AS TCCD ON TCD.CD_DESCONTO = TCCD.CD_DESCONTO");
            sqlComando.AppendLine(string.Format("WHERE TCD.CD_DESCONTO = {0}", codigoDesconto));

            return sqlComando.ToString();
        }

        /// <summary>
        /// Finds the accounting table for the ticket's product through the document type that the
        /// entry-note view holds for the ticket; the join also requires the same company on both
        /// sides.
        /// </summary>
        private string RetornarSqlConsultaCodigoTabelaContabilTipoDocumento(TicketPesagem ticketPesagem)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("SELECT TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO.CD_TABELA_CONTABIL AS CodigoTabelaContabil ");
            sqlComando.AppendLine("FROM TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO ");
            sqlComando.AppendLine("JOIN SEL_GERA_NOTA_ENTRADA_CEREAIS ON SEL_GERA_NOTA_ENTRADA_CEREAIS.CD_TIPO_DOCUMENTO = TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO.CD_TIPO_DOCUMENTO ");
            sqlComando.AppendLine("                                   AND SEL_GERA_NOTA_ENTRADA_CEREAIS.CD_EMPRESA = TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO.CD_EMPRESA ");
            sqlComando.AppendLine(string.Format("WHERE TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO.CD_PRODUTO = {0} ", ticketPesagem.CodigoProduto));
            // The ticket's Codigo is matched against the view's CD_LANCAMENTO.
            sqlComando.AppendLine(string.Format("      AND SEL_GERA_NOTA_ENTRADA_CEREAIS.CD_LANCAMENTO = {0}", ticketPesagem.Codigo));

            return sqlComando.ToString();
        }

        private string RetornarSqlConsultaCodigoTabelaContabilTipoDocumentoProduto(int codigoTipoDocumento, string codigoProduto)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine("SELECT CD_TABELA_CONTABIL AS CodigoTabelaContabil ");
            sqlComando.AppendLine("FROM TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO ");
            // The product code is quoted as text with apostrophes doubled, while the document type
            // goes in as a number.
            sqlComando.AppendLine(string.Format("WHERE CD_PRODUTO = '{0}' AND CD_TIPO_DOCUMENTO = {1}", codigoProduto?.Replace("'", "''"), codigoTipoDocumento));

            return sqlComando.ToString();
        }

        /// <summary>
        /// Every row gets CodigoItem 1 and the passed note and user codes, and codigoFilial is
        /// placed in the CodigoVendedor column.
        /// </summary>
        private string RetornarSqlConsultaItemOutrasNotas(int codigoNota, int codigoFilial, int codigoUsuario, string informacaoAdicional, int unidadeConversao, int codigoTicket, /* SENAR */ decimal valorSenar, decimal aliquotaSenar, string cdCstIbsCbs, string cdClassificacaoTribIbsCbs)
        {
            var sqlComando = new StringBuilder();

            sqlComando.AppendLine(string.Format("SELECT {0} As CodigoLancamento,", codigoNota));
            sqlComando.AppendLine("       1 As CodigoItem,");
            sqlComando.AppendLine(string.Format("       {0} As CodigoVendedor,", codigoFilial));
            sqlComando.AppendLine("       CD_PRODUTO As CodigoMaterial,");
            sqlComando.AppendLine("       CD_CME As CodigoCme,");
            sqlComando.AppendLine(string.Format("       {0} As CodigoUsuarioCadastrou,", codigoUsuario));
            sqlComando.AppendLine(string.Format("       {0} As CodigoUsuarioAtualizo,", codigoUsuario));
            sqlComando.AppendLine("       DS_MATERIAL As Material,");
            sqlComando.AppendLine("       SEL_GERA_NOTA_ENTRADA_CEREAIS_ITENS.DS_UNIDADE As Unidade ,");
            sqlComando.AppendLine("       DS_CME As Cme,");
            sqlComando.AppendLine("       '" + informacaoAdicional?.Replace("'", "''") + "' As InformacaoAdicionalNfe,");
            sqlComando.AppendLine("       AL_FUNRURAL As AliquotaFunrual,");
            sqlComando.AppendLine("       NR_QUANTIDADE As Quantidade,");
            sqlComando.AppendLine("       VL_UNITARIO As ValorUnitario,");
            sqlComando.AppendLine("       VL_TOTAL As ValorTotal,");
            sqlComando.AppendLine("       VL_ROYALTIE As ValorRoyaltie,");
            sqlComando.AppendLine("       GETDATE() As DataCadastro,");
            sqlComando.AppendLine("       GETDATE() As DataAtualizacao,");
            sqlComando.AppendLine("       CD_LOTE As CodigoLote, ");
            sqlComando.AppendLine("       " + valorSenar.ToString().Replace(",", ".") + " As ValorSenar,");
            sqlComando.AppendLine("       " + aliquotaSenar.ToString().Replace(",", ".") + " As AliquotaSenar,");
            // Converted quantity and unit price are the stored values times NR_FATOR_CONVERSAO,
            // floored at zero: 1000 x 0.06 gives 60, while a negative product gives 0.
            sqlComando.AppendLine("          iif((NR_QUANTIDADE * NR_FATOR_CONVERSAO) < 0, 0 ,(NR_QUANTIDADE * NR_FATOR_CONVERSAO)) As QuantidadeConvertida, ");
            sqlComando.AppendLine("       iif((VL_UNITARIO * NR_FATOR_CONVERSAO) <0 , 0,(VL_UNITARIO * NR_FATOR_CONVERSAO)) As ValorUnitarioConvertido,");
            // A unidadeConversao of 0 is returned as NULL; any other code is returned as given.
            sqlComando.AppendLine(string.Format("       iif({0} = 0, NULL, {1}) As UnidadeConversao,", unidadeConversao, unidadeConversao));
            sqlComando.AppendLine("       '" + cdCstIbsCbs?.Replace("'", "''") + "' As CodigoCstIbsCbs,");
            sqlComando.AppendLine("       '" + cdClassificacaoTribIbsCbs?.Replace("'", "''") + "' As CodigoClassificacaoTributariaIbsCbs");
            sqlComando.AppendLine("FROM DBO.SEL_GERA_NOTA_ENTRADA_CEREAIS_ITENS");
            // The join condition does not refer to the item view, so the same unit row, if one
            // exists, joins every item; with no match the LEFT JOIN still keeps the items.
            sqlComando.AppendLine(string.Format("LEFT JOIN TBL_MATERIAIS_UNIDADE ON {0} = TBL_MATERIAIS_UNIDADE.CD_UNIDADE", unidadeConversao));
            // The view is filtered by the ticket code, not by codigoNota, which appears only as an
            // output column.
            sqlComando.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoTicket));

            return sqlComando.ToString();
        }

        #endregion

        #endregion
    }
}
