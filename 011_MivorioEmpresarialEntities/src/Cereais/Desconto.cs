/*
 * Maps the discount register table TBL_CEREAIS_DESCONTOS, keyed by CD_DESCONTO, the same key
 * column used by both Dados discount classes. Each row stores the description, the weight flag,
 * and who created and last updated it, and when.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    [Table(Name = "[TBL_CEREAIS_DESCONTOS]")]
    public class Desconto
    {
        [Column(Name = "CD_DESCONTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_DESCONTO")]
        public string DescricaoDesconto { get; set; }

        [Column(Name = "X_UTILIZA_PESO")]
        public bool UtilizaPeso { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
