/*
 * Data sent to save one NBS rate record for a company, branch and state: the NBS code and number,
 * four rates, start and end dates, and Chave, Versao, Fonte and NumeroExportacao as given. Dates
 * are non-nullable, so an unset date reads as DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class GravarMaterialNbsEstadoEnvioDto
    {
        public long Id { get; set; }
        public int CodigoMaterialNbs { get; set; }
        public string NumeroMaterialNbs { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoEstado { get; set; }
        public decimal AliquotaMunicipal { get; set; }
        public decimal AliquotaEstadual { get; set; }
        public decimal AliquotaNacionalFederal { get; set; }
        public decimal AliquotaImportadosFederal { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Chave { get; set; }
        public string Versao { get; set; }
        public string Fonte { get; set; }
        public int NumeroExportacao { get; set; }
    }
}
