/*
 * Adds four nullable integers, the Desenho and Coxim codes and lengths, to the
 * DadosMaterialFichaTecnica fields; null marks an absent value.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{

    public class DadosMaterialFichaTecnicaDadosAdicionais : DadosMaterialFichaTecnica
    {
        public int? CodigoDesenho { get; set; }
        public int? ComprimentoDesenho { get; set; }
        public int? CodigoCoxim { get; set; }
        public int? ComprimentoCoxim { get; set; }
    }
}
