/*
 * Calls two private methods of NotaFacilServicoBase through reflection, on an instance made
 * without running its constructor. The first builds the separate items of a transmission. The
 * second builds the tax totals of one note.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal;
using Mivorio.Empresarial.Negocios.Integracoes.NotaFacil;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The items of the note sent to Nota Fácil, one per service where the city does not group them, and its taxes.
    /// </summary>
    public class NotaFacilServicoBaseTestes
    {
        [Fact]
        public void ServicoEmItemProprioLevaOValorUnitarioDaLinha()
        {
            // GetUninitializedObject skips every constructor, so all fields start null or zero.
            // Only _configuracaoNfse is then given a value, a default ConfiguracaoNfse.
            var servico = (NotaFacilServicoBase)FormatterServices.GetUninitializedObject(typeof(NotaFacilServicoBase));
            typeof(NotaFacilServicoBase).GetField("_configuracaoNfse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servico, new ConfiguracaoNfse());
            var nota = new NotasTransmissao
            {
                CodigoIbgeCidade = "4106902",
                Notas = new List<Nfse> { new Nfse { Servicos = new List<ServicoNfse>
                {
                    new ServicoNfse { ItemListaServico = "1.07", DescricaoAtividade = "Suporte", Quantidade = 3, ValorServico = 150 }
                } } }
            };

            // The reflected call returns object, so the cast to List<NfseItens> throws if the
            // private method's return type changes.
            var itens = (List<NfseItens>)typeof(NotaFacilServicoBase).GetMethod("ValidarGerarItensSeparados", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(servico, new object[] { nota });

            Assert.Equal(3, itens[0].Quantidade);
            // The unit value is the line value divided by the quantity, 150 / 3 = 50, while the
            // total keeps the 150.
            Assert.Equal(50, itens[0].ValorUnitario);
            Assert.Equal(150, itens[0].ValorTotal);
        }

        [Fact]
        public void ImpostosDaNotaSomamTodosOsServicosForaDaCidadeQueAgrupa()
        {
            var servico = (NotaFacilServicoBase)FormatterServices.GetUninitializedObject(typeof(NotaFacilServicoBase));
            typeof(NotaFacilServicoBase).GetField("_configuracaoNfse", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servico, new ConfiguracaoNfse());
            var nota = new Nfse { Servicos = new List<ServicoNfse>
            {
                new ServicoNfse { ValorIss = 5, ValorPis = 1 },
                new ServicoNfse { ValorIss = 7, ValorPis = 2 }
            } };

            // The second argument is the city code as an int, the same code the first test passes
            // as a string.
            var impostos = ((IEnumerable<NotaFiscalImposto>)typeof(NotaFacilServicoBase).GetMethod("RetornarImpostosNotaFiscal", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(servico, new object[] { nota, 4106902 })).ToList();

            // Each tax sums over the note's services: ISS 5 + 7 = 12 and PIS 1 + 2 = 3. Single
            // fails if a tax type appears more than once.
            Assert.Equal(12, impostos.Single(i => i.Tipo == "ISS").Valor);
            Assert.Equal(3, impostos.Single(i => i.Tipo == "PIS").Valor);
        }
    }
}
