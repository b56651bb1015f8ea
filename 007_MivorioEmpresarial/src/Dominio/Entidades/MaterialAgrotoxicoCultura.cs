/*
 * Maps one row of TBL_MATERIAIS_AGROTOXICOS_CULTURAS for LINQ to SQL. Each property is filled from
 * the column named in its Column attribute, so a property can be renamed without touching the
 * database, but the Name strings must match the table's columns exactly.
 */
using System;
using System.Data.Linq.Mapping;
using System.Web.Script.Serialization;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No column here is marked with IsPrimaryKey, so nothing in this class tells LINQ to SQL which
    /// columns identify a row.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_AGROTOXICOS_CULTURAS")]
    public class MaterialAgrotoxicoCultura
    {
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }
        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }
        [Column(Name = "CD_ID")]
        public int cdId { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DS_CULTURA")]
        public string dsCultura { get; set; }
        [Column(Name = "DS_DIAGNOSTICO")]
        public string dsDiagnostico { get; set; }
        [Column(Name = "DS_DOSAGEM")]
        public string dsDosagem { get; set; }
        [Column(Name = "DS_EPOCA_APLICAR")]
        public string dsEpocaAplicar { get; set; }
        [Column(Name = "DS_EQUIPAMENTO")]
        public string dsEquipamento { get; set; }
        /// <summary>
        /// The Name string must be the column's name exactly as stored, and DS_ORIENTACOES_MAJEO
        /// below works the same way; changing the spelling in either attribute changes which column
        /// is read.
        /// </summary>
        [Column(Name = "DS_FITOXIDADE")]
        public string dsFitoxidade { get; set; }
        /// <summary>
        /// Numeric amounts use decimal, while DS_DOSAGEM and CD_DOSAGEM keep separate text and
        /// integer values for dosage alongside NR_DOSAGEM_PRODUTO.
        /// </summary>
        [Column(Name = "NR_AREA_TRATAR")]
        public decimal nrAreaTratar { get; set; }
        [Column(Name = "DS_CARRENCIA")]
        public string dsCarrencia { get; set; }
        [Column(Name = "NR_DOSAGEM_PRODUTO")]
        public decimal nrDosagemProduto { get; set; }
        [Column(Name = "DS_ORIENTACOES_MAJEO")]
        public string dsOrientacoesMajeo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_CALDA_AGUA")]
        public string dsCaldaAgua { get; set; }
        [Column(Name = "X_GERA_AREA_TRATAR")]
        public bool xGeraAreaTratar { get; set; }
        /// <summary>
        /// Culture is held both as text in dsCultura and as this integer code, and the
        /// SIGA-suffixed columns below keep further integer codes of their own.
        /// </summary>
        [Column(Name = "CD_CULTURA")]
        public int cdCultura { get; set; }
        [Column(Name = "CD_AREA_TRATAR_SIGA")]
        public int cdAreaTratarSiga { get; set; }
        [Column(Name = "CD_CULTURA_SIGA")]
        public int cdCulturaSiga { get; set; }
        [Column(Name = "CD_DIAGNOSTICO_SIGA")]
        public int cdDiagnosticoSiga { get; set; }
        [Column(Name = "CD_DOSAGEM")]
        public int cdDosagem { get; set; }
        [Column(Name = "CD_MODALIDADE_APLICACAO")]
        public int cdModalidadeAplicacao { get; set; }
        [Column(Name = "DS_MIP_MEP")]
        public string dsMipMep { get; set; }
    }
}
