/*
 * Generates the SIPROQUIM text for March 2026 from canned query answers and compares it line by
 * line. ConsultasTeste.UsarConsultas routes each SQL text by substring: the CNPJ query gets one
 * CNPJ row, the controlled-residue query gets the table passed in, and everything else gets an
 * empty table. With no residues the text is just the EM company line and DG. One residue adds one
 * fixed-width RC line, checked under pt-BR formatting, and the original culture is restored
 * afterwards.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Negocios.Exportacoes.Siproquin;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class SiproquimTestes
    {
        /// <summary>
        /// The month's text with the company's CNPJ; the residue query (controlled residues with no
        /// technical sheet) answers the rows given, every other block none.
        /// </summary>
        private static string[] Linhas(DataTable residuosRc)
        {
            ConsultasTeste.UsarConsultas(sql =>
            {
                // The checks run in order and the first substring that matches wins, so a query
                // containing both markers is answered as the CNPJ query.
                if (sql.Contains("NR_CPFCNPJ_SEM_FORMATO"))
                {
                    var cnpj = ConsultasTeste.Tabela(("NR_CPFCNPJ_SEM_FORMATO", typeof(string)));
                    cnpj.Rows.Add("12345678000190");
                    return cnpj;
                }
                if (sql.Contains("AND NR_SELECAO_CLASSIFICACAO_SIPROQUIM = 2"))
                    return residuosRc;
                // An empty table with a single int column answers every block other than CNPJ and
                // residues.
                return ConsultasTeste.Tabela(("Codigo", typeof(int)));
            });
            // The dates span March 2026, which is where MAR2026 in the expected EM line comes
            // from.
            var parametros = new ParametrosExportacao
            {
                CodigoEmpresa = 1,
                CodigoFilial = 1,
                DataInicio = new DateTime(2026, 3, 1),
                DataFinal = new DateTime(2026, 3, 31),
                ComercializacaoNacional = true,
                Armazenamento = true
            };

            // RemoveEmptyEntries drops the empty piece after a trailing line break, so only real
            // lines are compared.
            return new GeradorLayoutServico(RepositorioBaseEmpresarial.ObterInstancia, parametros).ObterTexto()
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The column layout for residue rows; each test adds its rows to a fresh table of this
        /// shape.
        /// </summary>
        private static DataTable ResiduosRc() => ConsultasTeste.Tabela(("Ncm", typeof(string)), ("NomeComercialProduto", typeof(string)),
            ("Concentracao", typeof(decimal)), ("Densidade", typeof(decimal)));

        [Fact]
        public void ObterTexto_MesSemMovimento_EscreveIdentificacaoDaEmpresaEDemonstrativo()
        {
            Assert.Equal(new[] { "EM12345678000190MAR202610000001", "DG" }, Linhas(ResiduosRc()));
        }

        [Fact]
        public void ObterTexto_UmResiduoControlado_EscreveUmaLinhaRC()
        {
            var residuos = ResiduosRc();
            // NCM 28151100, concentration 98 and density 2.13, which appear below as PC2815.11.00,
            // 098 and 02,13.
            residuos.Rows.Add("28151100", "SODA CAUSTICA", 98m, 2.13m);

            // O programa roda em pt-BR (Bootstrapper), e o gerador formata os decimais pela cultura.
            var cultura = Thread.CurrentThread.CurrentCulture;
            // pt-BR makes the generator write the density with a decimal comma, giving 02,13
            // instead of 02.13.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                // NCM de 8 dígitos como PC####.##.## em 13 colunas, nome em 70, concentração 098, densidade 02,13.
                Assert.Equal(new[] { "EM12345678000190MAR202610000001", "DG", "RC" + "PC2815.11.00 " + "SODA CAUSTICA".PadRight(70) + "098" + "02,13" },
                    Linhas(residuos));
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave pt-BR on the
                // thread for later tests.
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }
    }
}
