/*
 * Maps one row of TBL_REGISTRO_ARMAMENTO through LINQ to SQL attributes, keyed by CD_CODIGO. A row
 * holds the material, the serial number and registration text, validity and write-off dates,
 * optional nota and cliente codes, creation and update dates with their user codes, and two image
 * copies kept as byte arrays.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Armamento
{
    [Table(Name = "TBL_REGISTRO_ARMAMENTO")]
    public class RegistroArmamento
    {
        [Column(Name = "CD_CODIGO",IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; }
        [Column(Name = "DS_REGISTRO")]
        public string DescricaoRegistro { get; set; }
        [Column(Name = "DT_VALIDADE_REGISTRO")]
        public DateTime? DataValidadeRegistro { get; set; }
        [Column(Name = "DT_BAIXA_ARMAMENTO")]
        public DateTime? DataBaixaArmamento { get; set; }
        [Column(Name = "CD_NOTA")]
        public int? CodigoNota { get; set; }
        [Column(Name = "CD_CLIENTE")]
        public int? CodigoCliente { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizacao { get; set; }
        [Column(Name = "IM_COPIA_REGISTRO")]
        public byte[] ImgRegistro { get; set; }
        [Column(Name = "IM_COPIA_DOCUMENTO_IDENTIFICACAO")]
        public byte[] ImgDocumentoIdentificacao { get; set; }
    }
}
