/*
 * Reads, saves, updates and deletes producer-to-producer grain transfers, with all database work
 * handed to the injected base repository. The read builds a single SQL Server query that joins the
 * transfer row to its users, company, branch, operation, material, producers, harvest, production
 * units, variety and issued notes, and maps the result to a flat view object. Inserts and updates
 * pass the entity object straight through. The two delete methods send raw DELETE commands keyed
 * by transfer code, one for the notes table and one for the transfer table.
 */
using Mivorio.Empresarial.Entities.Cereais.TransferenciasProdutores;
using Mivorio.Empresarial.Entities.Cereais.TransferenciasProdutores.Consultas;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Cereais
{
    public class TransferenciaProdutorRepositorio
    {
        /// <summary>
        /// Shared by every method. The class holds no other state, so each call depends only on its
        /// arguments and on this repository.
        /// </summary>
        private readonly Mivorio.Empresarial.DBO.IRepositorioBase _repositorio;
        /// <summary>
        /// The repository is stored as given, with no null check, so a null argument only fails
        /// later when a method first uses it.
        /// </summary>
        public TransferenciaProdutorRepositorio(Mivorio.Empresarial.DBO.IRepositorioBase repositorioBase)
        {
            this._repositorio = repositorioBase;
        }

        /// <summary>
        /// Builds the SQL text line by line and returns whatever BuscarPorQuery maps from it into
        /// DadosTransferenciaProdutor. Column aliases must match that type's property names for the
        /// values to land in the right properties.
        /// </summary>
        public DadosTransferenciaProdutor ObterDadosTransferenciaProdutor(int codigoTransferencia)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_TRANSFERENCIA AS CodigoTransferencia,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_VARIEDADE AS CodigoVariedade,");
            // ISNULL turns a missing variety into an empty string, because the variety table is
            // LEFT JOINed and would otherwise give NULL.
            sql.AppendLine("   ISNULL(TBL_CEREAIS_VARIEDADES.DS_VARIEDADE,'') AS DescricaoVariedade,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_SAFRA AS CodigoSafra,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_UNIDADE_PRODUTIVA_SAIDA AS CodigoUnidadeProdutivaSaida,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_UNIDADE_PRODUTIVA_ENTRADA AS CodigoUnidadeProdutivaEntrada,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DT_CADASTRO AS DataCadastro,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DT_ATUALIZACAO AS DataAtualizacao,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_USUARIO AS CodigoUsuarioCadastrou,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_USUARIOAT AS CodigoUsuarioAtualizo,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_OPERACAO AS CodigoOperacao,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_SAIDA AS CodigoProdutorSaida,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_ENTRADA AS CodigoProdutorEntrada,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.NR_PESO AS Peso,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.AL_DESCONTO AS AliquotaDesconto,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.VL_DESCONTO AS ValorDesconto,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DS_OBS AS Observacao,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DT_LANCAMENTO AS DataLancamento,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.VL_UNITARIO AS ValorUnitario,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.NR_RENDIMENTO_QUEBRADO AS ValorRendimentoQuebrado,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.NR_RENDIMENTO_INTEIRO AS ValorRendimentoInteiro,");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.DS_RENDIMENTO AS DescricaoRendimento,");
            // The users table is joined twice under two aliases, once for the user who registered
            // the transfer and once for the user who last updated it.
            sql.AppendLine("   TBL_USUARIOS_CADASTROU.DS_LOGIN AS Login,");
            sql.AppendLine("   TBL_USUARIOS_ATUALIZOU.DS_LOGIN AS LoginAtualizou,");
            sql.AppendLine("   TBL_EMPRESAS.DS_EMPRESA AS Empresa,");
            sql.AppendLine("   TBL_EMPRESAS_FILIAIS.DS_FILIAL AS Filial,");
            sql.AppendLine("   TBL_CEREAIS_OPERACOES.DS_OPERACAO AS Operacao,");
            sql.AppendLine("   TBL_MATERIAIS.DS_MATERIAL AS Material,");
            sql.AppendLine("   TBL_ENTIDADES_PRODUTOR_SAIDA.DS_ENTIDADE AS ProdutorSaida,");
            sql.AppendLine("   TBL_ENTIDADES_PRODUTOR_ENTRADA.DS_ENTIDADE AS ProdutorEntrada,");
            sql.AppendLine("   TBL_CEREAIS_SAFRAS.DS_SAFRA AS Safra,");
            sql.AppendLine("   TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_SAIDA.DS_DESCRICAO AS UnidadeProdutivaSaida,");
            sql.AppendLine("   TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_ENTRADA.DS_DESCRICAO AS UnidadeProdutivaEntrada,");
            sql.AppendLine("   TBL_NOTAS_EMITIDAS_ENTRADA.CD_NOTA AS CodigoNotaEntrada,");
            sql.AppendLine("   TBL_NOTAS_EMITIDAS_SAIDA.CD_NOTA AS CodigoNotaSaida, ");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.NR_MONSANTO_SOJA AS NumeroMonsantoSoja, ");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.X_MONSANTO_RESULTADO_TESTE AS NumeroMonsantoResultadoTeste, ");
            sql.AppendLine("   TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_MONSANTO_OUTRO_RECEBEDOR AS CodigoMonsantoOutroRecebedor ");
            // WITH (NOLOCK) reads the transfer and its INNER JOINed tables without taking shared
            // locks, so rows from uncommitted transactions can be returned.
            sql.AppendLine("FROM TBL_CEREAIS_TRANSFERENCIA_PRODUTORES WITH (NOLOCK)");
            // Every INNER JOIN from here on must find a match. If, for example, CD_USUARIOAT or
            // CD_MATERIAL points at no existing row, the transfer disappears from the result
            // entirely instead of coming back with null fields.
            sql.AppendLine("INNER JOIN TBL_USUARIOS TBL_USUARIOS_CADASTROU WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_USUARIO = TBL_USUARIOS_CADASTROU.CD_CODUSUARIO");
            sql.AppendLine("INNER JOIN TBL_USUARIOS TBL_USUARIOS_ATUALIZOU WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_USUARIOAT = TBL_USUARIOS_ATUALIZOU.CD_CODUSUARIO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_EMPRESA = TBL_EMPRESAS.CD_EMPRESA");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_CEREAIS_OPERACOES WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_OPERACAO = TBL_CEREAIS_OPERACOES.CD_OPERACAO");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES TBL_ENTIDADES_PRODUTOR_SAIDA WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_SAIDA = TBL_ENTIDADES_PRODUTOR_SAIDA.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_PRODUTOR_ENTRADA WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_ENTRADA = TBL_ENTIDADES_PRODUTOR_ENTRADA.CD_ENTIDADE");
            // From here the joins are LEFT JOINs: harvest, production-unit, note and variety
            // lookups may be missing, and their columns then come back as NULL.
            sql.AppendLine("LEFT JOIN TBL_CEREAIS_SAFRAS WITH (NOLOCK) ON TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_SAFRA = TBL_CEREAIS_SAFRAS.CD_SAFRA");
            sql.AppendLine("LEFT JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_ENTRADA ON TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_ENTRADA.CD_ID = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_UNIDADE_PRODUTIVA_ENTRADA");
            sql.AppendLine("LEFT JOIN TBL_ENTIDADES TBL_ENTIDADES_UNIDADE_PRODUTIVA_ENTRADA ON TBL_ENTIDADES_UNIDADE_PRODUTIVA_ENTRADA.CD_ENTIDADE = TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_ENTRADA.CD_ENTIDADE");
            sql.AppendLine("LEFT JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_SAIDA ON TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_SAIDA.CD_ID = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_UNIDADE_PRODUTIVA_SAIDA");
            sql.AppendLine("LEFT JOIN TBL_ENTIDADES TBL_ENTIDADES_UNIDADE_PRODUTIVA_SAIDA ON TBL_ENTIDADES_UNIDADE_PRODUTIVA_SAIDA.CD_ENTIDADE = TBL_CLIENTES_INSCRICOES_UNIDADE_PRODUTIVA_SAIDA.CD_ENTIDADE");
            // Notes are matched by transfer code and by producer, so the entry note is the one
            // issued to the receiving producer and the exit note the one issued to the sending
            // producer. If several notes match the same pair, the join produces several rows.
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS TBL_NOTAS_EMITIDAS_ENTRADA ON TBL_NOTAS_EMITIDAS_ENTRADA.CD_TRANSFERENCIA_PRODUTOR = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_TRANSFERENCIA");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS_ENTRADA.CD_ENTIDADE = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_ENTRADA");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS TBL_NOTAS_EMITIDAS_SAIDA ON TBL_NOTAS_EMITIDAS_SAIDA.CD_TRANSFERENCIA_PRODUTOR = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_TRANSFERENCIA");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS_SAIDA.CD_ENTIDADE = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_PRODUTOR_SAIDA");
            sql.AppendLine("LEFT JOIN TBL_CEREAIS_VARIEDADES ON TBL_CEREAIS_VARIEDADES.CD_VARIEDADE = TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_VARIEDADE");
            // The integer is written into the SQL text. For codigoTransferencia 57 the clause
            // reads CD_TRANSFERENCIA = 57, and since CD_TRANSFERENCIA is compared with a single
            // value, at most one transfer row is selected before the note joins.
            sql.AppendLine($"WHERE TBL_CEREAIS_TRANSFERENCIA_PRODUTORES.CD_TRANSFERENCIA = {codigoTransferencia}");
            return this._repositorio.BuscarPorQuery<DadosTransferenciaProdutor>(sql.ToString());
        }
        /// <summary>
        /// Returns the integer produced by InserirGerador for the saved entity, unchanged.
        /// </summary>
        public int GravarTransferenciaProdutor(TransferenciaProdutor transferenciaProdutor)
        {
            return this._repositorio.InserirGerador<TransferenciaProdutor>(transferenciaProdutor);
        }
        /// <summary>
        /// Delegates the update to the base repository's Alterar, with an empty string as the
        /// second argument.
        /// </summary>
        public void AlterarTransferenciaProdutor(TransferenciaProdutor transferenciaProdutor)
        {
            this._repositorio.Alterar<TransferenciaProdutor>(transferenciaProdutor, "");
        }
        /// <summary>
        /// Deletes every row in TBL_NOTAS_EMITIDAS whose CD_TRANSFERENCIA_PRODUTOR equals the code,
        /// for both producers alike, because unlike the read query it has no CD_ENTIDADE filter. A
        /// code with no notes deletes nothing.
        /// </summary>
        public void ExcluirOutrasNotasDeTransferenciaProduto(int codigoTransferencia)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("DELETE");
            sql.AppendLine("FROM DBO.TBL_NOTAS_EMITIDAS");
            sql.AppendLine($"WHERE (CD_TRANSFERENCIA_PRODUTOR = {codigoTransferencia})");
            this._repositorio.ExecutarComando(sql.ToString());
        }
        /// <summary>
        /// Despite its name, this removes the transfer row itself from
        /// TBL_CEREAIS_TRANSFERENCIA_PRODUTORES, not notes. It leaves any notes pointing at that
        /// transfer in place unless ExcluirOutrasNotasDeTransferenciaProduto is also called.
        /// </summary>
        public void ExcluirOutrasNotasDeTransferencia(int codigoTransferencia)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("DELETE");
            sql.AppendLine("FROM DBO.TBL_CEREAIS_TRANSFERENCIA_PRODUTORES ");
            sql.AppendLine($"WHERE (CD_TRANSFERENCIA = {codigoTransferencia})");
            // ExecutarComando runs the command with no result returned here, so a code that
            // matches no row passes silently.
            this._repositorio.ExecutarComando(sql.ToString());
        }
    }
}
