/*
 * Maps TBL_MATERIAIS_UNIDADE rows to objects through LINQ to SQL attributes. Each row is keyed by
 * cdUnidade and holds a description, an abbreviation, decimal quantities and rates, and a group of
 * agrotoxico fields.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_MATERIAIS_UNIDADE")]
    public class MaterialUnidade
    {
        /// <summary>
        /// The key is not IsDbGenerated, so LINQ to SQL inserts the cdUnidade set on the object as
        /// given.
        /// </summary>
        [Column(Name = "CD_UNIDADE", IsPrimaryKey = true)]
        public int cdUnidade { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }

        [Column(Name = "DS_ABREVIATURA")]
        public string dsAbreviatura { get; set; }

        /// <summary>
        /// This and the other decimals in the class are non-nullable, so a NULL in any of those
        /// columns makes LINQ to SQL throw when the row is read.
        /// </summary>
        [Column(Name = "NR_DOSAGEM")]
        public decimal nrDosagem { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "X_INTEIRA")]
        public bool xInteira { get; set; }

        [Column(Name = "DS_UNIDADE_CTE")]
        public string dsUnidadeCte { get; set; }

        [Column(Name = "NR_CAPACIDADE")]
        public decimal nrCapacidade { get; set; }

        [Column(Name = "NR_FATOR_CONVERSAO")]
        public decimal nrFatorConversao { get; set; }
        
        [Column(Name = "AL_PIS")]
        public decimal alPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal alCofins { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal alIpi { get; set; }

        /// <summary>
        /// This member is int?, while the next one is a string despite its cd prefix. MovimentoSIGA
        /// maps its own CD_UNIDADE_AGROTOXICO column as a string.
        /// </summary>
        [Column(Name = "CD_UNIDADE_AGROTOXICO")]
        public int? cdUnidadeAgrotoxico { get; set; }

        [Column(Name = "CD_UNIDADE_MEDIDA_AGROTOXICO")]
        public string cdUnidadeMedidaAgrotoxico { get; set; }

        [Column(Name = "DS_UNIDADE_AGROTOXICO")]
        public string dsUnidadeAgrotoxico { get; set; }
    }
}
