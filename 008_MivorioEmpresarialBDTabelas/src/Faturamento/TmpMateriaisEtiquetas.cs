/*
 * Maps TMP_MATERIAIS_ETIQUETAS rows that pair a material and a user with a quantity, print flag,
 * sale value, description and QR code bytes; no primary key is declared.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento
{
    [Table(Name = "TMP_MATERIAIS_ETIQUETAS")]
    public class TmpMateriaisEtiquetas
    {
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }
        
        [Column(Name = "X_IMPRIMIR")]
        public bool Imprimir { get; set; }
        
        [Column(Name = "VL_VENDA")]
        public decimal ValorVenda { get; set; }
        
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "IM_QRCODE")]
        public byte[] Qrcode { get; set; }

        /// <summary>
        /// With no Name given, the column name defaults to the property name. The three Skip flags
        /// keep it out of inserts, updates and entity loads, so NumeroSerie holds only what code
        /// sets on the object.
        /// </summary>
        [Column(SkipOnInsert = true, SkipOnUpdate = true, SkipOnEntityFetch = true)]
        public string NumeroSerie { get; set; }
    }
}
