/*
 * Builds fixed-width bank return files in memory and checks the titles each bank's return service
 * reads from them. Registro places each field at its 1-based column in a space-filled line of 400
 * or 240 characters, and the lines are joined with CRLF between a header and a trailer.
 * Repositorio installs the query answers the services see: a convênio with code 3 and the chosen
 * settlement-date type, the receivable for a query by nosso número, and optionally a table of
 * earlier settlements. As the assertions read them, amounts carry two implied decimals and dates
 * are day-month-year.
 */
using System;
using System.Data;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Negocios.Exportacoes.Retorno;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// Bank return files read through the services that settle the bills: the convênio and the
    /// receivable come from the repository (the test's query answers), the rest from the file.
    /// </summary>
    public class RetornoBancosTestes
    {
        /// <summary>
        /// Fields are copied in the order given, so a later field overwrites an earlier one it
        /// overlaps. A field running past the line length makes CopyTo throw
        /// ArgumentOutOfRangeException, and unset columns stay spaces.
        /// </summary>
        private static string Registro(int tamanho, params (int Posicao, string Texto)[] campos)
        {
            var linha = new string(' ', tamanho).ToCharArray();
            foreach (var (posicao, texto) in campos) texto.CopyTo(0, linha, posicao - 1, texto.Length);
            return new string(linha);
        }

        private static IRepositorioBase Repositorio(TipoDataBaixaTituloRetorno tipoData, string nossoNumero, DataTable baixas = null)
        {
            // The checks run in this order, with the first match answering. The settlement table
            // is checked only when baixas is given, then the convênio; everything else gets the
            // receivable table.
            ConsultasTeste.UsarConsultas(sql =>
            {
                if (baixas != null && sql.Contains("TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS"))
                    return baixas;
                if (sql.Contains("TBL_FINANCEIRO_BOLETOS_CONVENIOS"))
                {
                    // One convênio row, with code 3 and the TipoDataBaixaTituloRetorno the test
                    // chooses, which decides which date settles the title.
                    var convenio = ConsultasTeste.Tabela(("Codigo", typeof(int)), ("TipoDataBaixaTituloRetorno", typeof(int)));
                    convenio.Rows.Add(3, (int)tipoData);
                    return convenio;
                }
                var titulo = ConsultasTeste.Tabela(("CodigoLancamento", typeof(int)), ("NossoNumero", typeof(string)), ("ValorSaldo", typeof(decimal)),
                    ("NumeroParcela", typeof(int)), ("NumeroDocumento", typeof(string)));
                // The receivable row is bill 55, instalment 1, balance 150 and document 123. It
                // appears only for a query by nosso número when one is given, and otherwise the
                // table is empty and the title is not located.
                if (sql.Contains("NR_NOSSO_NUMERO =") && nossoNumero != null)
                    titulo.Rows.Add(55, nossoNumero, 150m, 1, "123");
                return titulo;
            });
            return RepositorioBaseEmpresarial.ObterInstancia;
        }

        [Fact]
        public void BancoDoBrasil400_LiquidacaoDescontada_LevaValoresDataCreditoEOcorrenciaDoRegistro7()
        {
            var arquivo = string.Join("\r\n",
                Registro(400, (1, "02RETORNO")),
                Registro(400, (1, "7"), (64, "12345670000000122"), (81, "1"), (87, "00"), (109, "02"), (111, "120326"), (147, "100326")),
                Registro(400, (1, "7"), (64, "12345670000000123"), (81, "4"), (87, "01"), (109, "06"), (111, "150326"),
                    (117, "000123-1"), (147, "100326"), (153, "0000000015000"), (176, "160326"), (182, "0000250"),
                    (241, "0000000000500"), (254, "0000000014900"), (267, "0000000000300"), (280, "0000000000100")),
                Registro(400, (1, "9")));

            var servico = new RetornoBB400Servico(Repositorio(TipoDataBaixaTituloRetorno.Credito, "12345670000000123"), 1, null, 1, 1, 3, 1, arquivo);

            // The entry confirmation has no credit date: it takes its settlement date.
            var titulos = servico.RetornarTitulos();
            // The header and trailer are not titles, so the two detail records give two titles.
            Assert.Equal(2, titulos.Count);
            Assert.Equal(new DateTime(2026, 3, 12), titulos[0].DataCredito);
            var titulo = titulos[1];
            Assert.True(titulo.Localizado);
            Assert.True(titulo.Descontado);
            // The document field holds 000123-1, and only the part before the dash is kept.
            Assert.Equal("000123", titulo.NumeroDocumento);
            Assert.Equal(new DateTime(2026, 3, 10), titulo.DataVencimento);
            // The credit date is read from column 176 (160326), not from the due date at column
            // 147 (100326).
            Assert.Equal(new DateTime(2026, 3, 16), titulo.DataCredito);
            Assert.Equal(150m, titulo.ValorPago);
            Assert.Equal(4m, titulo.ValorJuros);
            Assert.Equal(5m, titulo.ValorDesconto);
            // The expenses 0000250 at column 182 read as 2.50.
            Assert.Equal(2.5m, titulo.ValorDespesas);
            Assert.Equal(1, titulo.CodigoRetorno);
            Assert.Equal("06-Liquidacao Normal", titulo.DescricaoIdentificacaoOcorrencia);
        }

        /// <summary>A settlement whose NossoNumero matches no bill is read and listed as not located.</summary>
        [Fact]
        public void BancoDoBrasil400_NossoNumeroSemTitulo_ListaComoNaoLocalizado()
        {
            var arquivo = string.Join("\r\n",
                Registro(400, (1, "02RETORNO")),
                Registro(400, (1, "7"), (64, "12345670000000999"), (81, "1"), (87, "00"), (109, "06"), (111, "150326"), (147, "100326")),
                Registro(400, (1, "9")));

            // A null nosso número leaves the receivable table empty for every query.
            var titulo = Assert.Single(new RetornoBB400Servico(Repositorio(TipoDataBaixaTituloRetorno.Credito, null), 1, null, 1, 1, 3, 1, arquivo).RetornarTitulos());

            Assert.False(titulo.Localizado);
            Assert.Equal("12345670000000999", titulo.NossoNumero);
        }

        /// <summary>Bill 55 instalment 1 comes back while instalment 2 is already settled by a return: instalment 1 is not settled.</summary>
        [Fact]
        public void Sisprime400_OutraParcelaBaixada_NaoContaComoBaixado()
        {
            var arquivo = string.Join("\r\n",
                Registro(400, (1, "02RETORNO")),
                Registro(400, (1, "1"), (4, "12345678000190"), (109, "06"), (127, "12345"), (147, "100326"), (153, "0000000015000"),
                    (241, "0000000000000"), (254, "0000000015000"), (267, "0000000000000"), (296, "160326")),
                Registro(400, (1, "9")));
            // The title's instalment is 1, from the receivable row, so the row that counts is 55/1
            // with false. The true row belongs to instalment 2 of the same bill.
            var baixas = ConsultasTeste.Linhas(new[] { "CodigoLancamento", "NumeroParcela", "BaixadoRetornoBoleto" }, new object[] { 55, 2, true }, new object[] { 55, 1, false });

            var titulo = Assert.Single(new RetornoSisprime400Servico(Repositorio(TipoDataBaixaTituloRetorno.Ocorrencia, "12345", baixas), 1, null, 1, 1, 3, 1, arquivo).RetornarTitulos());

            Assert.True(titulo.Localizado);
            Assert.False(titulo.Baixado);
        }

        /// <summary>
        /// The U segment gives the occurrence date (15/03) and the credit date (16/03); the
        /// agreement says which one settles the bill. Without a credit date the occurrence date
        /// settles it.
        /// </summary>
        [Theory]
        [InlineData(TipoDataBaixaTituloRetorno.DataLiquidacao, "16032026", 15)]
        [InlineData(TipoDataBaixaTituloRetorno.DataCredito, "16032026", 16)]
        [InlineData(TipoDataBaixaTituloRetorno.DataCredito, "00000000", 15)]
        public void Unicred240_SegmentoTPareadoComU_LevaValoresPagosDoSegmentoUEADataDoConvenio(TipoDataBaixaTituloRetorno tipoData, string dataRepasse, int diaCredito)
        {
            // The lines follow the 240 layout: a record type 0 header, type 3 details in lot 0001
            // and a type 9 trailer. The segment letter at column 14 and the sequence at column 9
            // pair T with U.
            var arquivo = string.Join("\r\n",
                Registro(240, (1, "13600000")),
                Registro(240, (1, "13600013"), (9, "00001"), (14, "T"), (16, "06"), (38, "00000012345"), (59, "000123001"),
                    (74, "10032026"), (82, "000000000015000"), (199, "000000000000250"), (214, "00")),
                Registro(240, (1, "13600013"), (9, "00002"), (14, "U"), (16, "06"), (18, "000000000000400"), (33, "000000000000500"),
                    (78, "000000000014900"), (138, "15032026"), (146, dataRepasse)),
                Registro(240, (1, "13699999")));

            var servico = new RetornoUnicred240Servico(Repositorio(tipoData, "12345"), 1, null, 1, 1, 3, 1, arquivo);

            var titulo = Assert.Single(servico.RetornarTitulos());
            Assert.True(titulo.Localizado);
            Assert.False(titulo.Baixado);
            Assert.Equal(1, titulo.NumeroParcela);
            Assert.Equal("12345", titulo.NossoNumero);
            // CodigoRetorno is the occurrence code 06 at column 16, and the description pairs it
            // with its text.
            Assert.Equal(6, titulo.CodigoRetorno);
            // The title value of 150.00 comes from segment T (column 82), and the paid 149.00 from
            // segment U (column 78).
            Assert.Equal(150m, titulo.ValorTitulo);
            Assert.Equal(149m, titulo.ValorPago);
            Assert.Equal(4m, titulo.ValorJuros);
            // Interest 4.00 and discount 5.00 are segment U's columns 18 and 33, and expenses 2.50
            // are segment T's column 199.
            Assert.Equal(5m, titulo.ValorDesconto);
            Assert.Equal(2.5m, titulo.ValorDespesas);
            Assert.Equal(new DateTime(2026, 3, diaCredito), titulo.DataCredito);
            Assert.Equal("06 - Liquidado", titulo.DescricaoIdentificacaoOcorrencia);
        }

        /// <summary>
        /// A document number with the instalment after a dash, and occurrence codes that one of the
        /// two description tables lacks (5 is in neither, 9 only in the occurrence table): the
        /// record is still read, its descriptions empty where the table has no entry.
        /// </summary>
        [Fact]
        public void Inter400_DocumentoComTracoEOcorrenciaForaDasTabelas_LeORegistro()
        {
            var arquivo = string.Join("\r\n",
                Registro(400, (1, "02RETORNO")),
                Registro(400, (1, "1"), (71, "00000012345"), (90, "05"), (98, "123-2"), (119, "100326"),
                    (125, "0000000015000"), (160, "0000000015000"), (173, "160326"), (179, "CLIENTE")),
                Registro(400, (1, "9")));

            // The occurrence 05 at column 90 is kept as CodigoRetorno 5 even though it has no
            // description.
            var titulo = Assert.Single(new RetornoInter400Servico(Repositorio(TipoDataBaixaTituloRetorno.DataCredito, "12345"), 1, null, 1, 1, 3, 1, arquivo).RetornarTitulos());

            Assert.True(titulo.Localizado);
            Assert.Equal("123", titulo.NumeroDocumento);
            Assert.Equal(5, titulo.CodigoRetorno);
            Assert.Equal(string.Empty, titulo.DescricaoIdentificacaoOcorrencia);
            Assert.Equal(string.Empty, titulo.DescricaoPrimeiroMotivoOcorrencia);
            // The credit date comes from column 173 (160326).
            Assert.Equal(new DateTime(2026, 3, 16), titulo.DataCredito);
        }

        [Fact]
        public void JPMorgan400_BaixaDeTitulo_LeORegistroComADescricaoDaOcorrencia()
        {
            var arquivo = string.Join("\r\n",
                Registro(400, (1, "02RETORNO")),
                Registro(400, (1, "1"), (63, "000000012345"), (87, "000000012345"), (109, "09"), (117, "0000055001"),
                    (147, "100326"), (153, "0000000015000"), (296, "160326"), (325, "CLIENTE")),
                Registro(400, (1, "9")));

            // The convênio is read with DataCredito, and the assertions check only the
            // descriptions.
            var titulo = Assert.Single(new RetornoJPMorgan400Servico(Repositorio(TipoDataBaixaTituloRetorno.DataCredito, "12345"), 1, null, 1, 1, 3, 1, arquivo).RetornarTitulos());

            Assert.Equal("09-Baixa de Titulo", titulo.DescricaoIdentificacaoOcorrencia);
            // The record sets no reason code, and the first reason description is empty.
            Assert.Equal(string.Empty, titulo.DescricaoPrimeiroMotivoOcorrencia);
        }

        /// <summary>
        /// The U segment gives the occurrence date (15/03) and the credit date (16/03): the
        /// liquidation setting settles by the first, the credit setting by the second.
        /// </summary>
        [Theory]
        [InlineData(TipoDataBaixaTituloRetorno.DataLiquidacao, 15)]
        [InlineData(TipoDataBaixaTituloRetorno.DataCredito, 16)]
        public void Sicoob240_Liquidacao_LevaADataDoConvenio(TipoDataBaixaTituloRetorno tipoData, int diaCredito)
        {
            // The same 240 layout as the Unicred file, with the T segment also carrying 01 at
            // column 48, after the nosso número.
            var arquivo = string.Join("\r\n",
                Registro(240, (1, "75600000")),
                Registro(240, (1, "75600013"), (9, "00001"), (14, "T"), (16, "06"), (38, "0000012345"), (48, "01"), (59, "000123001"),
                    (74, "10032026"), (82, "000000000015000"), (199, "000000000000250")),
                Registro(240, (1, "75600013"), (9, "00002"), (14, "U"), (16, "06"), (18, "000000000000400"), (33, "000000000000500"),
                    (78, "000000000014900"), (138, "15032026"), (146, "16032026")),
                Registro(240, (1, "75699999")));

            var titulo = Assert.Single(new RetornoSicoob240Servico(Repositorio(tipoData, "12345"), 1, null, 1, 1, 3, 1, arquivo).RetornarTitulos());

            Assert.True(titulo.Localizado);
            Assert.Equal(149m, titulo.ValorPago);
            // The expected day is 15 or 16, depending on the convênio's date type, taken from the
            // U segment's columns 138 and 146.
            Assert.Equal(new DateTime(2026, 3, diaCredito), titulo.DataCredito);
        }
    }
}
