using Mivorio.Empresarial.Negocios.Unimake.Cte;
using Unimake.Business.DFe.Servicos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The CT-e sends with no tax authority to reach (Unimake.DFe stand-in): each comes back with an
    /// empty answer of its kind, as an NF-e send does, instead of failing on a missing answer.
    /// </summary>
    public class EmissaoCTeTestes
    {
        private const string Xml = "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe41260312345678000195570010000000011000000010\" /></CTe>";

        [Fact]
        public void EnviosDoCTeChegamAoRetornoSemStatusNemProtocolo()
        {
            var emissao = new EmissaoCTe(null, "4.00", "2", TipoEmissao.Normal);

            var cte = emissao.EnviarCTeSync(Xml);
            var simplificado = emissao.EnviarCTeSimpSync(Xml);
            var os = emissao.EnviarCTeOsSync(Xml);

            foreach (var retorno in new[] { cte, simplificado, os })
            {
                Assert.Equal(0, retorno.CStat);
                Assert.Equal(string.Empty, retorno.XMotivo);
                Assert.Null(retorno.NProt);
                Assert.Equal(Xml, retorno.XmlAssinado);
                Assert.Equal(string.Empty, retorno.XmlDistribuicao);
            }
            Assert.Equal(TipoRetornoCTe.RetCTeSimp, simplificado.TipoRetorno);
            Assert.Equal(TipoRetornoCTe.RetCTeOS, os.TipoRetorno);
        }
    }
}
