using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas.Enum;
using Mivorio.Mapper;
using nMivorio.Utils;
using outrasnotas = Mivorio.Empresarial.Entities.Faturamento.OutrasNotas.OutrasNotas;
using Entidade = Mivorio.Empresarial.Entities.Entidades.Entidade;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas
{
    /// <summary>
    /// This repository works on the TBL_NOTAS_EMITIDAS_ITENS and SEL_NOTAS_EMITIDAS tables by
    /// building SQL text and running it through IRepositorioBase. Integer arguments are
    /// interpolated as plain digits.
    /// </summary>
    public class OutrasNotasRepositorio
    {
        private readonly IRepositorioBase _repositorioBase;

        #region Métodos Privados

        #region Relatório Declaração de compra
        /// <summary>
        /// Gerar Query para Inserir os dados na tabela temporária = codigoLancamento (Relatorio Declaração de compra)
        /// </summary>
        /// <returns></returns>
        private string ObterQueryRelatorioDeclaracaoCompra(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SEL_NOTAS_EMITIDAS.CD_NOTA,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.CD_FILIAL,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.DS_ENDERECO AS DS_ENDERECO_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.NR_NUMERO AS NR_NUMERO_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.DS_COMPLEMENTO AS DS_COMPLEMENTO_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.DS_BAIRRO AS DS_BAIRRO_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.DS_CIDADE AS DS_CIDADE_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.DS_UF AS DS_UF_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.NR_DDD AS NR_DDD_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.NR_TELEFONE AS NR_TELEFONE_FILIAL,");
            sql.AppendLine("       SEL_EMPRESAS_FILIAIS.NR_CRC_CONTADOR AS NR_CRC_FILIAL,");
            sql.AppendLine("       SEL_ENTIDADES.DS_EMAIL AS DS_EMAIL_FILIAL,");
            sql.AppendLine("       SEL_ENTIDADES.NR_CPFCNPJ AS NR_CPFCNPJ_FILIAL,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_CPFCNPJ_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_ENDERECO_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_NUMERO_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_LETRA_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_BAIRRO_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_CIDADE_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_UF_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_CEP_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_DDD_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_TELEFONE_ENTIDADE,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.DS_EMAIL_ENTIDADE,");
            sql.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL,");
            sql.AppendLine("       TBL_REGISTRO_ARMAMENTO.DS_REGISTRO,");
            sql.AppendLine("       TBL_REGISTRO_ARMAMENTO.IM_COPIA_REGISTRO,");
            sql.AppendLine("       TBL_REGISTRO_ARMAMENTO.IM_COPIA_DOCUMENTO_IDENTIFICACAO,");
            sql.AppendLine("       SEL_NOTAS_EMITIDAS.NR_SEQUENCIAL_IMPRESSAO_ARMAMENTO");
            // This returns one row per item of the note, so the branch and entity fields repeat on
            // every item row.
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN SEL_NOTAS_EMITIDAS ON SEL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sql.AppendLine("JOIN SEL_EMPRESAS_FILIAIS ON SEL_EMPRESAS_FILIAIS.CD_FILIAL = SEL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("JOIN SEL_ENTIDADES ON SEL_ENTIDADES.CD_ENTIDADE = SEL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            // The LEFT JOIN keeps items that have no arms registration, with their registration
            // columns NULL. More than one matching registration for the same note, client and
            // material repeats the item row.
            sql.AppendLine("LEFT JOIN TBL_REGISTRO_ARMAMENTO ON TBL_REGISTRO_ARMAMENTO.CD_CLIENTE = SEL_NOTAS_EMITIDAS.CD_ENTIDADE AND TBL_REGISTRO_ARMAMENTO.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL AND TBL_REGISTRO_ARMAMENTO.CD_NOTA = SEL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("AND TBL_REGISTRO_ARMAMENTO.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            // Only notes with CD_STATUS 2 produce rows. For any other status, the temporary table
            // gets no rows for this note.
            sql.AppendLine($"WHERE SEL_NOTAS_EMITIDAS.CD_STATUS = 2 AND SEL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            return sql.ToString();
        }

        /// <summary>
        /// Gerar Campos para Inserir os dados na tabela temporária  (Relatorio Declaração de compra)
        /// </summary>
        /// <returns></returns>
        private string ObterCampoTabelaTemporariaParaRelatorioDeclaracaoCompra()
        {
            // These names differ from the select aliases (DS_ENDERECO here, DS_ENDERECO_FILIAL in
            // the query), so the two lists pair up by position. Both hold 33 columns, and a column
            // added to one must be added at the same place in the other.
            var sql = new StringBuilder();
            sql.AppendLine("CD_NOTA INT,");
            sql.AppendLine("CD_FILIAL INT,");
            sql.AppendLine("DS_FILIAL VARCHAR(100),");
            sql.AppendLine("DS_ENDERECO VARCHAR(120),");
            sql.AppendLine("NR_NUMERO INT,");
            sql.AppendLine("DS_COMPLEMENTO VARCHAR(50),");
            sql.AppendLine("DS_BAIRRO VARCHAR(40),");
            sql.AppendLine("DS_CIDADE VARCHAR(50),");
            sql.AppendLine("DS_UF VARCHAR(2),");
            sql.AppendLine("NR_DDD VARCHAR(3),");
            sql.AppendLine("NR_TELEFONE VARCHAR(15),");
            sql.AppendLine("NR_CRC_CONTADOR VARCHAR(50),");
            sql.AppendLine("DS_EMAIL VARCHAR(1000),");
            sql.AppendLine("NR_CPFCNPJ VARCHAR(20),");
            sql.AppendLine("NR_DOCUMENTO INT,");
            sql.AppendLine("CD_ENTIDADE INT,");
            sql.AppendLine("DS_ENTIDADE VARCHAR(100),");
            sql.AppendLine("NR_CPFCNPJ_ENTIDADE VARCHAR(20),");
            sql.AppendLine("DS_ENDERECO_ENTIDADE VARCHAR(120),");
            sql.AppendLine("NR_NUMERO_ENTIDADE INT,");
            sql.AppendLine("DS_LETRA_ENTIDADE VARCHAR(5),");
            sql.AppendLine("DS_BAIRRO_ENTIDADE VARCHAR(40),");
            sql.AppendLine("DS_CIDADE_ENTIDADE VARCHAR(50),");
            sql.AppendLine("DS_UF_ENTIDADE VARCHAR(2),");
            sql.AppendLine("NR_CEP_ENTIDADE VARCHAR(10),");
            sql.AppendLine("NR_DDD_ENTIDADE VARCHAR(3),");
            sql.AppendLine("NR_TELEFONE_ENTIDADE VARCHAR(15),");
            sql.AppendLine("DS_EMAIL_ENTIDADE VARCHAR(1000),");
            sql.AppendLine("CD_MATERIAL INT,");
            sql.AppendLine("DS_REGISTRO VARCHAR(50),");
            sql.AppendLine("IM_COPIA_REGISTRO varbinary(max),");
            sql.AppendLine("IM_COPIA_DOCUMENTO_IDENTIFICACAO varbinary(max),");
            sql.AppendLine("NR_SEQUENCIAL_IMPRESSAO_ARMAMENTO INT");
            return sql.ToString();
        }
        #endregion

        /// <summary>
        /// Doubling single quotes keeps the value inside one SQL string literal: O'Brien becomes
        /// O''Brien. Null input returns null.
        /// </summary>
        private static string EscaparTexto(string valor) => valor?.Replace("'", "''");

        /// <summary>
        /// Anything int.TryParse rejects, including null or "abc", becomes the literal NULL.
        /// "CD_NOTA = NULL" matches no row, so the delete removes nothing instead of failing. " 7 "
        /// is accepted as 7.
        /// </summary>
        private static string ValorInteiroSql(string valor) => int.TryParse(valor, out var numero) ? numero.ToString() : "NULL";

        #endregion

        /// <summary>
        /// Without an argument, this uses the shared RepositorioBaseEmpresarial instance.
        /// </summary>
        public OutrasNotasRepositorio() => _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;

        /// <summary>
        /// This lets callers supply their own IRepositorioBase in place of the shared instance.
        /// </summary>
        public OutrasNotasRepositorio(IRepositorioBase repositorioBase) => _repositorioBase = repositorioBase;

        /// <summary>
        /// Obter a entidade relacionada a nota
        /// </summary>
        /// <param name="codigoNota">Código da nota (Se_NOTAS_EMITIDAS.CD_NOTA)</param>
        /// <returns></returns>
        public Entidade ObterEntidadeNota(int codigoNota) => _repositorioBase.BuscarPorQuery<Entidade>(new GeradorSql().GerarSqlSelecaoControles<Entidade>() + $"WHERE CD_NOTA = {codigoNota}");

        /// <summary>
        /// Verficar a quantidade de itens da nota
        /// </summary>
        /// <param name="codigoNota">Código da nota (Se_NOTAS_EMITIDAS.CD_NOTA)</param>
        /// <returns></returns>
        public int QuantidadeItens(int codigoNota) => _repositorioBase.BuscarPorQuery<int>($"SELECT COUNT(*) FROM TBL_NOTAS_EMITIDAS_ITENS WHERE CD_NOTA = {codigoNota}");

        /// <summary>
        /// Gravar os dados da nota
        /// </summary>
        /// <param name="nota">Nota com o valores preenchidos e válidos</param>
        /// <returns></returns>
        public int GravarNota(outrasnotas nota) => _repositorioBase.InserirGerador(nota);

        /// <summary>
        /// Gravar item na nota
        /// </summary>
        /// <param name="item">Item com os valores preenchidos e válidos</param>
        /// <returns></returns>
        public int GravarItemNota(OutrasNotasItem item)
        {
            var returno = _repositorioBase.InserirGerador(item);
            // The totals procedure must run after the insert so the new item is counted. It is
            // keyed by the item's CodigoLancamento, which therefore has to hold the note's
            // CD_NOTA.
            _repositorioBase.ExecutarComando($"SP_TOTAL_NOTAS_EMITIDAS {item.CodigoLancamento}");
            // This returns the insert's result, not anything from the procedure.
            return returno;
        }

        /// <summary>
        /// Obter as nota relacionada a transferência do produtor
        /// </summary>
        /// <param name="codigoEntidade">Código da entidade (Se_ENTIDADES.CD_ENTIDADE)</param>
        /// <param name="codigoTransferencia">Código da transferência do prodturo (Pe_PROTUTOR_TRANSFERENCIA.CD_TRANSFERENCIA)</param>
        /// <returns></returns>
        public outrasnotas ObterNotaTransferenciaProdutor(int codigoEntidade, int codigoTransferencia) =>
            _repositorioBase.BuscarPorQuery<outrasnotas>(new GeradorSql().GerarSqlSelecaoControles<outrasnotas>() + $"WHERE CD_ENTIDADE = {codigoEntidade} AND CD_TRANSFERENCIA_PRODUTOR = {codigoTransferencia}");

        /// <summary>
        /// Obter todas as notas relacionada a transferência do produtor 
        /// </summary>
        /// <param name="codigoTransferencia">Código da transferência do prodturo (Pe_PROTUTOR_TRANSFERENCIA.CD_TRANSFERENCIA)</param>
        /// <returns></returns>
        public IEnumerable<outrasnotas> ObterNotasTransferenciaProdutor(int codigoTransferencia) =>
            _repositorioBase.BuscarTodosPorQuery<outrasnotas>(new GeradorSql().GerarSqlSelecaoControles<outrasnotas>() + $"WHERE CD_TRANSFERENCIA_PRODUTOR = {codigoTransferencia}");


        /// <summary>
        /// Verificar o tipo da Operação (Entrada ou Saída) 
        /// </summary>
        /// <param name="tipoDocumento">Código do documento  (Se_TIPODOCUMENTOS.CD_TIPODOCUMENTO)</param>
        /// <returns></returns>
        public int VerificarTipoDocumento(int tipoDocumento) => _repositorioBase.BuscarPorQuery<int>($"SELECT CD_OPERACAO FROM TBL_TIPO_DOCUMENTOS WHERE CD_TIPODOCUMENTO = {tipoDocumento}");

        /// <summary>
        /// Retorna as parcelas do pagamento.
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento (SEL_NOTAS_EMITIDAS).</param>
        /// <returns>Retorna uma lista de PagamentoParcelaOutrasNotas</returns>
        public List<PagamentoParcelaOutrasNotas> RetornarParcelasNotaFiscal(int codigoLancamento) => _repositorioBase.BuscarTodosPorQueryGerador<PagamentoParcelaOutrasNotas>($"CD_NOTA = {codigoLancamento}").ToList();

        /// <summary>
        /// Exclui os itens de uma nota
        /// </summary>
        /// <param name="codigoNota">Código da nota</param>
        /// <returns>Retorna void</returns>
        public void ExcluirItens(int codigoNota)
        {
            var excluir = new StringBuilder();
            excluir.AppendLine("DELETE");
            excluir.AppendLine("FROM DBO.TBL_NOTAS_EMITIDAS_ITENS");
            // This removes every item of the note. Rows in TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE
            // are left as they are, and SP_TOTAL_NOTAS_EMITIDAS is not run here.
            excluir.AppendLine($"WHERE (CD_NOTA = {codigoNota})");

            _repositorioBase.ExecutarComando(excluir.ToString());
        }

        //exclui os itens de Outras Notas na tabela TBL_NOTAS_EMITIDAS_ITENS
        public void RemoverItemOutrasNotas(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            var remover = new StringBuilder();
            remover.AppendLine("DELETE FROM TBL_NOTAS_EMITIDAS_ITENS");
            // The three string codes all go through ValorInteiroSql, so one non-numeric code alone
            // makes the delete match nothing.
            remover.AppendLine("WHERE CD_NOTA = " + ValorInteiroSql(codigoLancamento));
            remover.AppendLine("  AND CD_ITEM = " + ValorInteiroSql(codigoItem));
            remover.AppendLine("  AND CD_MATERIAL = " + ValorInteiroSql(codigoMaterial));

            _repositorioBase.ExecutarComando(remover.ToString());
        }

        //exclui os itens Armamento na tabela TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE
        public void RemoverItensNumeroSerieOutrasNotas(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            var removerArmamento = new StringBuilder();
            removerArmamento.AppendLine("DELETE FROM TBL_NOTAS_EMITIDAS_ITENS_NUMEROS_SERIE");
            removerArmamento.AppendLine("WHERE CD_NOTA = " + ValorInteiroSql(codigoLancamento));
            // In the serial-number table the item column is CD_ITEM_NF, not CD_ITEM.
            removerArmamento.AppendLine("  AND CD_ITEM_NF = " + ValorInteiroSql(codigoItem));
            removerArmamento.AppendLine("  AND CD_MATERIAL = " + ValorInteiroSql(codigoMaterial));

            _repositorioBase.ExecutarComando(removerArmamento.ToString());
        }

        /// <summary>
        /// Busca o tipo de documento parametrizado.
        /// </summary>
        /// <param name="tipoDocumento">Código do tipo de documento (SEL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO).</param>
        /// <returns>Retonra o dados do tipo de documento</returns>
        public TipoDocumento BuscarTipoDocumento(int tipoDocumento) => _repositorioBase.BuscarPorQueryGerador<TipoDocumento>($"CD_TIPODOCUMENTO = {tipoDocumento}");

        /// <summary>
        /// Busca dados da nota parametrizada.
        /// </summary>
        /// <param name="codigoLancamento">Código da nota (SEL_NOTAS_EMITIDAS.CD_NOTA).</param>
        /// <returns>Retona os dados da nota</returns>
        public outrasnotas ObterNotas(int codigoLancamento) => _repositorioBase.BuscarPorQuery<outrasnotas>(new GeradorSql().GerarSqlSelecaoControles<outrasnotas>() + $"WHERE CD_NOTA = {codigoLancamento}");

        public NotasEmitidasView ObterViewOutrasNotas(int codigoNota) => _repositorioBase.BuscarPorQuery<NotasEmitidasView>(new GeradorSql().GerarSqlSelecaoControles<NotasEmitidasView>() + $"WHERE CD_NOTA = {codigoNota}");

        /// <summary>
        /// Busca os itens da nota parametrizada
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <returns>lanca SQLException se der erro</returns>
        public IEnumerable<OutrasNotasItem> ObterNotasItem(int codigoLancamento) => _repositorioBase.BuscarTodosPorQuery<OutrasNotasItem>(new GeradorSql().GerarSqlSelecaoControles<OutrasNotasItem>() + $"WHERE CD_NOTA = {codigoLancamento}");

        /// <summary>
        /// Busca o item por número de série
        /// </summary>
        public IEnumerable<OutrasNotasItensNumeroSerie> ObterOutrasNotasItensNumeroSerie(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            // The item filter uses CD_ITEM_NF, the serial table's name for the item number.
            return _repositorioBase.BuscarTodosPorQueryGerador<OutrasNotasItensNumeroSerie>($"CD_NOTA = {codigoLancamento} AND CD_MATERIAL = {codigoMaterial} AND CD_ITEM_NF = {codigoItem}");
        }

        /// <summary>
        /// Busca o item por número de série
        /// </summary>
        public IEnumerable<OutrasNotasItensNumeroSerie> ObterOutrasNotasItensNumeroSerie(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<OutrasNotasItensNumeroSerie>($"CD_NOTA = {codigoLancamento}");
        }

        /// <summary>
        /// Atualiza o valor de desconto rateado dos itens
        /// Valor do atributo "CD_ID" passado como parametro da função
        /// Em conjunco com o valor de operador passado na função 
        /// </summary>
        /// <param name="codigoItem"></param>
        /// <param name="valor"></param>
        /// <param name="operador"></param>
        /// <returns>lanca SQLException se der erro</returns>
        public void AtualizarValorDescontoRateado(int codigoItem, decimal valor, OperadoresEnum operador)
        {
            // The enum description joined with "=" forms a T-SQL compound assignment, so an
            // operator described as "+" adds to the stored discount instead of replacing it.
            // Math.Round uses banker's rounding: 2.345 becomes 2.34 and 2.355 becomes 2.36. The
            // comma is swapped because ToString follows the current culture, so pt-BR gives
            // "12,35" where SQL needs "12.35".
            var sql = $@"UPDATE DBO.TBL_NOTAS_EMITIDAS_ITENS SET VL_DESCONTO_RATEADO {Funcoes.ObterDescricaoEnum(operador)}= {Math.Round(valor, 2).ToString().Replace(",", ".")} WHERE CD_ID = {codigoItem}";

            _repositorioBase.ExecutarComando(sql);
        }
        /// <summary>
        /// Atualiza o campo "DS_INFO_ADICIONAL_NFE" de um item com o número de série de Arma
        /// </summary>
        /// <param name="codigoNota"></param>
        /// <param name="codigoItem"></param>
        /// <param name="numeroSerie"></param>
        /// <returns>lanca SQLException se der erro</returns>
        public void AtualizarSerieArmamento(int codigoNota, int codigoItem, string numeroSerie)
        {
            // 121 is only the starting capacity, and the builder grows past it.
            var sql = new StringBuilder(121);
            sql.AppendLine("UPDATE TBL_NOTAS_EMITIDAS_ITENS");
            // IIF is needed because NULL + text yields NULL in SQL Server, which would lose the
            // value on the first call. The serial is appended with no separator, so "A1" followed
            // by "B2" stores "A1B2". A null numeroSerie concatenates as an empty literal.
            sql.AppendLine("SET DS_INFO_ADICIONAL_NFE =  IIF(DS_INFO_ADICIONAL_NFE IS NULL, '" + EscaparTexto(numeroSerie) + "', DS_INFO_ADICIONAL_NFE + '" + EscaparTexto(numeroSerie) + "')");
            sql.AppendLine($"WHERE CD_NOTA = {codigoNota}");
            sql.AppendLine($"  AND CD_ITEM = {codigoItem}");

            _repositorioBase.ExecutarComando(sql.ToString());
        }


        /// <summary>
        /// Atualiza a observação do item 
        /// </summary>
        /// <param name="codigoItem"></param>
        /// <param name="codigoNota"></param>
        /// <param name="observacao"></param>
        /// <returns></returns>
        public void AtualizarObservacaoItem(int codigoItem, int codigoNota, string observacao)
        {
            // This replaces the whole DS_INFO_ADICIONAL_NFE, so calling it after
            // AtualizarSerieArmamento erases the serial numbers appended there.
            string sql = $@"UPDATE DBO.TBL_NOTAS_EMITIDAS_ITENS SET DS_INFO_ADICIONAL_NFE = '{EscaparTexto(observacao)}' WHERE CD_ITEM = {codigoItem} AND CD_NOTA = {codigoNota}";
            _repositorioBase.ExecutarComando(sql);
        }


        /// <summary>
        /// Obtém o código (CD_ID) do item da nota com o maior desconto rateado
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <returns>lanca SQLException se der erro</returns>
        public int ObterCodigoItemMaximoDescontoRateado(int codigoLancamento)
        {
            var sql = new StringBuilder();
            // Grouping by CD_ID makes MAX equal each row's own VL_DESCONTO_RATEADO. With ORDER BY
            // 2 DESC and TOP 1, this picks the item with the largest rateio. On a tie, any of the
            // tied items may come back.
            sql.AppendLine("SELECT TOP 1 CD_ID,");
            sql.AppendLine("MAX(VL_DESCONTO_RATEADO)");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine($"WHERE CD_NOTA = {codigoLancamento}");
            sql.AppendLine("GROUP BY CD_ID");
            sql.AppendLine("ORDER BY 2 DESC");

            return _repositorioBase.BuscarPorQuery(sql.ToString()).CD_ID;
        }

        /// <summary>
        /// Atualiza o valor de Valor da Operação 
        /// do item "CD_ITEM" da nota passados como parametro da função
        /// </summary>
        /// <param name="codigoNota"></param>
        /// <param name="camposRegraNatureza"></param>
        /// <param name="codigoItem"></param>
        /// <returns>lanca SQLException se der erro</returns>
        public void AtualizarValorCustoOperacaoRateio(int codigoNota, string camposRegraNatureza, int codigoItem)
        {
            var sql = new StringBuilder();
            // A NULL in any column of the caller's field list makes the whole sum NULL, and the
            // outer ISNULL then turns it into 0. VL_OUTROS and VL_FRETENF in that list are
            // rewritten to VL_OUTRAS and VL_FRETE before the text is used. VL_FRETEAP is spread
            // per unit: with VL_FRETEAP 10 and NR_QUANTIDADE 4, the sum gains 2.5. A zero
            // NR_QUANTIDADE makes SQL Server raise a divide-by-zero error, because ISNULL only
            // covers NULL.
            sql.AppendLine("SELECT ISNULL(" + camposRegraNatureza.Replace("VL_OUTROS", "VL_OUTRAS").Replace("VL_FRETENF", "VL_FRETE") + " + (ISNULL(VL_FRETEAP, 0) / NR_QUANTIDADE), 0) AS VL_CUSTO_OPERACAO");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine($"WHERE CD_NOTA = {codigoNota}");
            sql.AppendLine($"  AND CD_ITEM = {codigoItem}");



            var retorno = _repositorioBase.BuscarPorQuery(sql.ToString());

            // This is rounded to 2 places with banker's rounding before it is written. The other
            // cost updates in this class write the decimal at its full scale.
            _repositorioBase.ExecutarComando($"UPDATE DBO.TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_OPERACAO = {Math.Round(retorno.VL_CUSTO_OPERACAO, 2).ToString().Replace(",", ".")} WHERE CD_NOTA = {codigoNota} AND CD_ITEM = {codigoItem}");
        }

        /// <summary>
        /// Atualiza o campo "VL_CUSTO_OPERACAO" da tabela TBL_NOTAS_EMITIDAS_ITENS 
        /// com o parametro "valorTotal"
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="valorTotal"></param>
        /// <param name="codigoId"></param>
        /// <returns></returns>
        public void AtualizarCustoOperacao(int codigoLancamento, decimal valorTotal, int codigoId)
        {
            // This is not rounded, so the value is stored with whatever scale the column accepts.
            // The comma swap covers cultures such as pt-BR.
            var sql = $@"UPDATE TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_OPERACAO = {valorTotal.ToString().Replace(",", ".")} WHERE CD_NOTA = {codigoLancamento} AND CD_ID = {codigoId}";
            _repositorioBase.ExecutarComando(sql);
        }

        /// <summary>
        /// Atualiza o campo "VL_CUSTO_COMPLEMENTAR" da tabela TBL_NOTAS_EMITIDAS_ITENS 
        /// com o parametro "valorTotal"
        /// </summary>
        /// <param name="codigoLancamento"></param>
        /// <param name="valorTotal"></param>
        /// <param name="codigoId"></param>
        /// <returns></returns>
        public void AtualizarCustoComplementar(int codigoLancamento, decimal valorTotal, int codigoId)
        {
            // Same formatting as VL_CUSTO_OPERACAO: no rounding, and the culture comma is turned
            // into a point.
            var sql = $@"UPDATE TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_COMPLEMENTAR = {valorTotal.ToString().Replace(",", ".")} WHERE CD_NOTA = {codigoLancamento} AND CD_ID = {codigoId}";
            _repositorioBase.ExecutarComando(sql);
        }

        /// <summary>
        /// Remover e inserir os campos na Tabela Temporária Global para a Declaração de compra
        /// </summary>
        /// <param name="codigoLancamento">Código da nota</param>
        /// <param name="removerTemporaria">Remover a Tabela Temporária</param>
        public void GerenciarTabelaTemporariaRelatorioDeclaracaoCompra(int codigoLancamento, bool removerTemporaria)
        {
            // The table name is fixed, so every call for any note targets the same global
            // temporary table.
            var nomeTabelaTemporaria = "SE_DADOS_NOTA_FISCAL";
            var camposTabelaTemporaria = ObterCampoTabelaTemporariaParaRelatorioDeclaracaoCompra();
            var queryTabelaTemporaria = ObterQueryRelatorioDeclaracaoCompra(codigoLancamento);

            // removerTemporaria is passed straight to the utility, which builds the whole
            // statement from the table name, the column list and the query.
            _repositorioBase.ExecutarComando(nMivorio.Utils.Utilitarios.GerarSqlGeriadorTabelaTemporariaGlobal(nomeTabelaTemporaria, removerTemporaria, camposTabelaTemporaria, queryTabelaTemporaria));
        }

        /// <summary>
        /// Atualiza o Custo médio.
        /// </summary>
        /// <param name="custoMedio">Valor do custo médio.</param>
        public void AtualizarCusto(decimal custoMedio, int codigoNota, int codigoItem) => _repositorioBase.ExecutarComando($"UPDATE TBL_NOTAS_EMITIDAS_ITENS SET VL_CUSTO_MEDIO = {custoMedio.ToString().Replace(",", ".")}  WHERE CD_NOTA = {codigoNota} AND CD_ITEM = {codigoItem}");
    }
}
