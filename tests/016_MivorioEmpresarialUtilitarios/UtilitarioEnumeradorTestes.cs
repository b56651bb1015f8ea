/*
 * Checks UtilitarioEnumerador's description, reverse lookup and listing against a local enum in
 * which one member has a Description attribute and one has none. It also checks how ETipoApiNfse
 * maps a Simples Nacional code per API and which items it lists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioEnumeradorTestes
    {
        /// <summary>
        /// Aberto carries a Description and Baixado does not, so both lookup paths are exercised.
        /// </summary>
        public enum ESituacaoTitulo
        {
            [Description("Em aberto")]
            Aberto = 1,
            Baixado = 2,
        }

        [Fact]
        public void DescricaoVemDoAtributoOuDoNomeEOValorSoPelaDescricaoQuandoHa()
        {
            Assert.Equal("Em aberto", UtilitarioEnumerador.BuscarDescricaoEnumerador(ESituacaoTitulo.Aberto));
            Assert.Equal("Baixado", UtilitarioEnumerador.BuscarDescricaoEnumerador(ESituacaoTitulo.Baixado));

            Assert.Equal(ESituacaoTitulo.Aberto, UtilitarioEnumerador.BuscarValorEnumDescricao<ESituacaoTitulo>("Em aberto"));
            Assert.Equal(ESituacaoTitulo.Baixado, UtilitarioEnumerador.BuscarValorEnumDescricao<ESituacaoTitulo>("Baixado"));
            // The member name is not accepted when a Description exists: "Aberto" matches nothing
            // and throws ArgumentException. "Baixado" works only because, with no attribute, its
            // name is its description.
            Assert.Throws<ArgumentException>(() => UtilitarioEnumerador.BuscarValorEnumDescricao<ESituacaoTitulo>("Aberto"));
        }

        [Fact]
        public void ObterTodosDaCodigoNumericoEDescricaoDeCadaMembro()
        {
            var itens = UtilitarioEnumerador.ObterTodos<ESituacaoTitulo>();

            // Codigo is the member's numeric value and Descricao its description, listed in
            // declaration order.
            Assert.Equal(new[] { "1 Em aberto", "2 Baixado" }, itens.Select(x => x.Codigo + " " + x.Descricao).ToArray());
        }

        [Fact]
        public void SimplesNacionalSegueOEnumeradorDeCadaApiDeNfse()
        {
            // API Nacional/TecnoSpeed: 1 não optante, 2 MEI, 3 ME/EPP. APIs Mivorio: 1 sim, 2 não.
            Assert.False(ETipoApiNfse.ApiNacional.IsSimplesNacional(1));
            // The same code can differ per API: 3 is true for TecnoSpeed, and 1 is false for
            // ApiNacional.
            Assert.True(ETipoApiNfse.TecnoSpeed.IsSimplesNacional(3));
            Assert.True(ETipoApiNfse.Mivorio.IsSimplesNacional(1));
            Assert.False(ETipoApiNfse.ApiMivorioDocFiscais.IsSimplesNacional(2));
            // A code outside every list, 99, is false.
            Assert.False(ETipoApiNfse.ApiNacional.IsSimplesNacional(99));
            Assert.False(ETipoApiNfse.NotaFacil.IsSimplesNacional(3));

            // NaoUtiliza lists a single item, "Nenhum".
            Assert.Equal("Nenhum", ETipoApiNfse.NaoUtiliza.ObterItensSimplesNacional().Single().Descricao);
            Assert.Equal(3, ETipoApiNfse.Mivorio.ObterItensSimplesNacional().Count);
        }
    }
}
