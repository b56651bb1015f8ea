/*
 * Header record whose text at positions 2 through 15 fills InscricaoMunicipal.
 */
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.Empresarial.Entities.Importacoes.Aidf
{
    public class CabecalhoAidfSiappa
    {
        [DadoTexto(PosicaoInicial = 2, PosicaoFinal = 15)]
        public string InscricaoMunicipal { get; set; }
    }
}
