using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de TBL_ENDERECO_CIDADES.
    /// </summary>
    [Table(Name = "TBL_ENDERECO_CIDADES")]
    public class Cidade
    {
        /// <summary>
        /// Obtém ou define o código da cidade.
        /// DB Type: INT PRIMARY KEY NOT NULL
        /// </summary>
        [Column(Name = "CD_CIDADE", IsPrimaryKey = true)]
        public int CodigoCidade { get; set; }
        /// <summary>
        /// Obtém ou define a descrição da cidade (nome).
        /// DB Type: CHAR(30) NOT NULL
        /// </summary>
        [Column(Name = "DS_CIDADE")]
        public string Descricao { get; set; }
        /// <summary>
        /// Obtém ou define a sigla da cidade (UF).
        /// DB Type: CHAR(30) NOT NULL
        /// </summary>
        [Column(Name = "DS_Uf")]
        public string UF { get; set; }
        /// <summary>
        /// Obtém ou define o código de estado da cidade (TBL_ENDERECO_ALIQUOTAS_ICMS).
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ESTADO")]
        public int CodigoEstado { get; set; }
        /// <summary>
        /// Obtém ou define o código RAIS da cidade.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_RAIS")]
        public int CodigoRais { get; set; }
    }
}
