/*
 * Checks the repository queries for receivable installments and user e-mails on a PostgreSQL
 * database. Tables are built by RepositoriosDapperTestes from the entity types and seeded with
 * plain INSERT statements. The receivable test seeds one title, 70, linked to invoice 500 with two
 * installments, and reads installment data by invoice and by title. The user test records a new
 * e-mail and support code, then reads them back.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Usuarios;
using Xunit;

namespace Mivorio.Empresarial.Tests.Repositorio
{
    /// <summary>
    /// The repository members the slip (MundiPagg) and helpdesk (Movidesk) services rest on, on the
    /// PostgreSQL stand-in; tables are created from the entities' own mappings.
    /// </summary>
    public class RepositoriosIntegracoesTestes
    {
        /// <summary>
        /// Both helpers delegate to RepositoriosDapperTestes, so both classes build connections and
        /// tables the same way.
        /// </summary>
        private static RepositorioBase NovoRepositorioBase() => RepositoriosDapperTestes.NovoRepositorioBase();

        private static void CriarTabela<T>(string tabela, params string[] inserts) => RepositoriosDapperTestes.CriarTabela<T>(tabela, inserts);

        [Fact]
        public void DadosDaParcelaAReceberSaemPelaNotaOuPeloTitulo()
        {
            CriarTabela<TituloReceber>("TBL_FINANCEIRO_TITULOS_ARECEBER",
                "INSERT INTO TBL_FINANCEIRO_TITULOS_ARECEBER (CD_LANCAMENTO, CD_NOTA_FATURAMENTO) VALUES (70, 500)");
            CriarTabela<TituloReceberParcela>("TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS",
                "INSERT INTO TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS (CD_LANCAMENTO, NR_PARCELA, VL_PARCELA, NR_NOSSO_NUMERO) VALUES (70, 1, 150.5, '123456')",
                "INSERT INTO TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS (CD_LANCAMENTO, NR_PARCELA, VL_PARCELA, NR_NOSSO_NUMERO) VALUES (70, 2, 80, '123457')");
            var repositorio = new FaturamentoRepositorio(NovoRepositorioBase());

            // Invoice 500, installment 2 leads to title 70's second installment: number 123457 and
            // value 80.
            var pelaNota = repositorio.ObterDadosContasAReceberFaturamento(500, 2);
            // Title 70, installment 1 gives number 123456. The text column comes back as a long.
            var peloTitulo = repositorio.ObterDadosContasAReceber(70, 1);

            Assert.Equal(70, pelaNota.CodigoContasAReceber);
            Assert.Equal(123457L, pelaNota.NossoNumero);
            Assert.Equal(80m, pelaNota.ValorParcela);
            Assert.Equal(123456L, peloTitulo.NossoNumero);
            // Title 70 has no third installment, so the lookup returns null instead of throwing.
            Assert.Null(repositorio.ObterDadosContasAReceberFaturamento(500, 3));
            // 70 is a title code, not an invoice code, so the lookup by invoice finds nothing.
            Assert.Null(repositorio.ObterDadosContasAReceberFaturamento(70, 1));
        }

        [Fact]
        public void EmailGravadoComOCodigoDoSuporteContaComoCadastrado()
        {
            CriarTabela<Usuario>("TBL_USUARIOS",
                "INSERT INTO TBL_USUARIOS (CD_CODUSUARIO, DS_EMAIL) VALUES (5, 'antigo@empresa.com')");
            var repositorio = new UsuarioRepositorio(NovoRepositorioBase());

            // User 5 gets the new address and the support code "987".
            repositorio.GravarEmailMovidesk(5, "novo@empresa.com", "987");

            Assert.True(repositorio.ExisteEmailCadastrado("novo@empresa.com"));
            // The old address is replaced, not kept alongside the new one.
            Assert.False(repositorio.ExisteEmailCadastrado("antigo@empresa.com"));
            var usuario = repositorio.ObterUsuario(5);
            Assert.Equal("987", usuario.CodigoMovidesk);
        }
    }
}
