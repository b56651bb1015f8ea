/*
 * Holds NBS tax rates for a company, branch and state, with municipal, state, national federal and
 * imported federal rates valid from DataInicio to DataFim, plus the key, version and source of the
 * rate table and an export number.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class MaterialNbsEstadoDto
    {
        public long? Id { get; set; }
        public int CodigoMaterialNbs { get; set; }
        public string NumeroMaterialNbs { get; set; }
        public string DescricaoMaterialNbs { get; set; }
        /// <summary>
        /// Company, branch and state are nullable, so a row may leave any of them unset, while
        /// CodigoMaterialNbs is a plain int.
        /// </summary>
        public int? CodigoEmpresa { get; set; }
        public string NomeEmpresa { get; set; }
        public int? CodigoFilial { get; set; }
        public string NomeFilial { get; set; }
        public int? CodigoEstado { get; set; }
        public string NomeEstado { get; set; }
        public string Uf { get; set; }
        public decimal AliquotaMunicipal { get; set; }
        public decimal AliquotaEstadual { get; set; }
        public decimal AliquotaNacionalFederal { get; set; }
        public decimal AliquotaImportadosFederal { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Chave { get; set; }
        public string Versao { get; set; }
        public string Fonte { get; set; }
        public int? NumeroExportacao { get; set; }
    }
}
