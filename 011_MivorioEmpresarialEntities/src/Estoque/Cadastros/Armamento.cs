/*
 * Maps TBL_ARMAMENTO rows through LINQ to SQL attributes. Each row is tied to a product by
 * CodigoProduto and holds int codes for use type, model, measure and caliber, a capacity number,
 * two descriptive strings, and user and date stamps. None of its columns is marked IsPrimaryKey.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.Cadastros
{
    [Table(Name ="TBL_ARMAMENTO")]
    public class Armamento
    {
        [Column(Name ="CD_CODIGO")]
        public int Codigo { get; set; }

        [Column(Name ="CD_PRODUTO")]
        public int CodigoProduto { get; set; }

        [Column(Name ="CD_TIPO_USO")]
        public int TipoUso { get; set; }

        [Column(Name ="CD_MODELO")]
        public int CopdigoModelo { get; set; }

        [Column(Name ="NR_CAPACIDADE")]
        public int NumeroCapacidade { get; set; }

        [Column(Name ="CD_MEDIDA")]
        public int CodigoMedida { get; set; }

        [Column(Name ="CD_CALIBRE")]
        public int CodigoCalibre { get; set; }

        [Column(Name ="DS_TIPO_FUNCIONAMENTO")]
        public string TipoFuncionanemto { get; set; }

        [Column(Name ="DS_ACABAMENTO")]
        public string Acabamento { get; set; }

        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// In this table the updater and update date columns are CD_USUARIOAT and DT_ATUALIZACAO,
        /// read into CodigoUsuarioAtualizou and DataAtualizou.
        /// </summary>
        [Column(Name ="CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name ="DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizou { get; set; }
    }
}
