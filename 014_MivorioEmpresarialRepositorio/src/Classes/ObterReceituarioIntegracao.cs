/*
 * Flat record of one prescription prepared for integration, keyed by company, branch, entry and
 * processing user, with its issue date and invoice origin. It carries the prescribed material and
 * its registry codes, the technical responsible's CREA, document and name, and the producer's
 * contact details, coordinates and address. It also holds the crop, the Cidasc and Siga codes, the
 * quantities and dosage, and free-text guidance. It has no behavior: every property is a plain
 * get/set.
 */
using System;
using Mivorio.Empresarial.Utilitarios.Enums;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterReceituarioIntegracao
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoUsuarioProcessamento { get; set; }
        public DateTime? DataEmissao { get; set; }
        public EOrigemNotaFiscalIntegracaoReceituario Origem { get; set; }
        public int CodigoReceituario { get; set; }
        public long? NumeroReceituario { get; set; }
        /// <summary>
        /// Unlike the movement record, CodigoMaterial is nullable here, so a prescription can carry
        /// no material code.
        /// </summary>
        public int? CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public int? NumeroRegistroCidasc { get; set; }
        public string CreaResponsavelTecnico { get; set; }
        public string DocumentoResponsavelTecnico { get; set; }
        public string NomeResponsavelTecnico { get; set; }
        public int ArtTrt { get; set; }
        public string NumeroArt { get; set; }
        public string DocumentoProdutor { get; set; }
        public string NomeProdutor { get; set; }
        public string EmailProdutor { get; set; }
        public string DddCelularProdutor { get; set; }
        public string CelularProdutor { get; set; }
        /// <summary>
        /// The coordinates and the GPS reading code are nullable, so a missing location stays null
        /// instead of becoming 0, which would read as a real coordinate.
        /// </summary>
        public decimal? LatitudeProdutor { get; set; }
        public decimal? LongitudeProdutor { get; set; }
        public decimal? AltitudeProdutor { get; set; }
        public int? CodigoLeituraGpsProdutor { get; set; }
        public int? NumeroEnderecoProdutor { get; set; }
        public string ComplementoEnderecoProdutor { get; set; }
        public string CepProdutor { get; set; }
        public string LogradouroProdutor { get; set; }
        public string BairroProdutor { get; set; }
        public int CodigoMunicipioIbge { get; set; }
        public string PropriedadeCidasc { get; set; }
        public string CodigoCulturaSiga { get; set; }
        public string DescricaoCultura { get; set; }
        public int? CodigoLocalidadeCidasc { get; set; }
        public int? CodigoTipoLogradouroCidasc { get; set; }
        public int? CodigoAgrotoxicoCidasc { get; set; }
        public string NumeroRegistroMapaIbama { get; set; }
        public int? CodigoUnidadeAgrotoxico { get; set; }
        public string CodigoDiagnosticoSiga { get; set; }
        public string CodigoAreaTratarSiga { get; set; }
        public int? CodigoDosagem { get; set; }
        /// <summary>
        /// Quantidade is a nullable double, while the quantities below it are decimal, so C# needs
        /// an explicit cast to combine them.
        /// </summary>
        public double? Quantidade { get; set; }
        public decimal NumeroQuantidadeConsumida { get; set; }
        public string AreaTratar { get; set; }
        public decimal NumeroDosagemProduto { get; set; }
        public string Carencia { get; set; }
        public string Diagnostico { get; set; }
        public string EpocaAplicar { get; set; }
        public string Equipamento { get; set; }
        public string OrientacoesManejo { get; set; }
        public string Observacoes { get; set; }
    }
}
