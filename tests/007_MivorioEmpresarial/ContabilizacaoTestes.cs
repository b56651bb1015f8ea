using System;
using System.IO;
using Mivorio.Empresarial.Enumerador;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.Contabilizacao
{
    /// <summary>
    /// The accounting of one document on the PostgreSQL stand-in, in a domain whose "Empresarial"
    /// connection string is this database: the code's own repositories open it.
    /// </summary>
    public class ContabilizacaoTestes
    {
        public class Executor : MarshalByRefObject
        {
            public bool ContabilizarSemProcedure()
            {
                var contabilizacao = new Empresarial.Servico.Contabilizacao.Contabilizacao(OrigemContabilizacao.ConhecimentoTransporte, 501, 5, false);
                contabilizacao.Contabilizar();
                return contabilizacao.IsContabilizacaoRealizadaProcedure();
            }
        }

        [Fact]
        public void DocumentoSemTabelaContabilNaoVaiParaAProcedureQuandoNaoPermitida()
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                foreach (var sql in new[]
                {
                    "CREATE SCHEMA IF NOT EXISTS DBO",
                    "DROP TABLE IF EXISTS DBO.TBL_CONTABIL_LANCAMENTOS_CTB, TBL_TRANSPORTES_CONHECIMENTO_FRETE, TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP",
                    "CREATE TABLE DBO.TBL_CONTABIL_LANCAMENTOS_CTB (CD_LANCAMENTO int, CD_ORIGEM int, NR_PARCELA int, CD_ITEM_PARCELA int, X_CONTABILIZACAO_MANUAL boolean)",
                    "CREATE TABLE TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP (CD_EMPRESA int, NR_TIPO_DATA int)",
                    "CREATE TABLE TBL_TRANSPORTES_CONHECIMENTO_FRETE (CD_CONHECIMENTO int, CD_ENTIDADE_TITULOS_RECEBER int, CD_EMPRESA int, CD_FILIAL int, " +
                        "DT_EMISSAO timestamp, CD_USUARIO int, CD_USUARIOAT int, CD_TABELA_CONTABIL int)",
                    "INSERT INTO TBL_TRANSPORTES_CONHECIMENTO_FRETE VALUES (501, 20, 1, 2, '2026-03-10', 5, 5, NULL)"
                })
                    using (var comando = new NpgsqlCommand(sql, conexao))
                        comando.ExecuteNonQuery();
            }
            var dominio = BancoTeste.DominioEmpresarial("Contabilizacao", out var arquivo);
            try
            {
                // The procedure is T-SQL: reaching it here would fail on the stand-in.
                Assert.False(((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).ContabilizarSemProcedure());
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
            }
        }
    }
}
