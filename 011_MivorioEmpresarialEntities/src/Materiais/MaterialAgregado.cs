using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Mixes mapped columns with [Campo(Ignorar = true)] fields that exist only in memory.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_AGREGADOS")]
    public class MaterialAgregado
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL_AGREGADO")]
        public int CodigoMaterialAgregado { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Marked for the Mivorio mapper to skip; it carries no LINQ to SQL Column attribute
        /// either, so this value is never read from or written to the table.
        /// </summary>
        [Campo(Ignorar = true)]
        public string Material { get; set; }

        [Campo(Ignorar = true)]
        public decimal Quantidade { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// DS_OBS is a reference type with no default, so it stays null unless set.
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
