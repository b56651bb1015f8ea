/*
 * Builds the query of generated prescriptions for the CIDASC integration:
 * ObterReceituariosNotasFiscais turns the notes that carry a prescription into flat
 * ObterReceituarioIntegracao rows, and one of the two filters then narrows those rows by the
 * ReceituarioTransmitido records of the same entry. The filters only append a Where with a
 * correlated Any, so the whole chain stays one IQueryable and runs as a single database query when
 * enumerated. The send filter drops a row once any transmission exists for its entry and
 * prescription number, whatever that transmission's status, so a cancelled prescription is not
 * offered for sending again. The cancel filter instead needs a recent transmission that is not
 * cancelled.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public partial class ReceituarioGeradoRepositorio
    {
        /// <summary>
        /// Completes each note's prescription with the material, the branch's CIDASC registration, the
        /// producer (the note's customer) and its city, the technical responsible and the branch's ART/TRT
        /// for him, and the pesticide's CIDASC and MAPA codes. Every join is inner: a prescription missing
        /// any of them is not exported.
        /// </summary>
        private IQueryable<ObterReceituarioIntegracao> ObterReceituariosNotasFiscais(IQueryable<ObterReceituariosIntegracaoNotaFiscal> notas, int codigoUsuario) =>
            from nota in notas
            join material in Contexto.ObterTabela<Material>() on nota.Receituario.CodigoMaterial equals material.Codigo
            join agrotoxico in Contexto.ObterTabela<MaterialAgrotoxico>() on nota.Receituario.CodigoMaterial equals agrotoxico.Codigo
            join filial in Contexto.ObterTabela<Filial>() on new { CodigoEmpresa = nota.CodigoEmpresa, Codigo = nota.CodigoFilial } equals new { filial.CodigoEmpresa, filial.Codigo }
            join produtor in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals produtor.Codigo
            join cidade in Contexto.ObterTabela<Cidade>() on produtor.CodigoCidade equals cidade.Codigo
            join tecnico in Contexto.ObterTabela<Entidade>() on nota.Receituario.CodigoResponsavelTecnico equals tecnico.Codigo
            join crea in Contexto.ObterTabela<ReceitaCrea>() on new { CodigoResponsavel = nota.Receituario.CodigoResponsavelTecnico, CodigoFilial = (int?)nota.CodigoFilial }
                equals new { crea.CodigoResponsavel, CodigoFilial = (int?)crea.CodigoFilial }
            select new ObterReceituarioIntegracao
            {
                // Every row carries the caller's codigoUsuario as the processing user.
                // CodigoReceituario and NumeroReceituario are separate values here: the filters
                // match ReceituarioTransmitido.CodigoReceituario against NumeroReceituario, so
                // swapping the two would change which transmissions a row is matched with.
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.CodigoLancamento,
                CodigoUsuarioProcessamento = codigoUsuario,
                DataEmissao = nota.DataEmissao,
                Origem = nota.Origem,
                CodigoReceituario = nota.Receituario.Codigo,
                NumeroReceituario = nota.Receituario.NumeroReceita,
                CodigoMaterial = nota.Receituario.CodigoMaterial,
                DescricaoMaterial = material.Descricao,
                NumeroRegistroCidasc = filial.NumeroRegistroCidasc,
                CreaResponsavelTecnico = tecnico.Crea,
                DocumentoResponsavelTecnico = tecnico.NumeroCPFCNPJ,
                NomeResponsavelTecnico = tecnico.Nome,
                ArtTrt = crea.ArtTrt,
                NumeroArt = crea.NumeroArt,
                DocumentoProdutor = produtor.NumeroCPFCNPJ,
                NomeProdutor = produtor.Nome,
                EmailProdutor = produtor.Email,
                DddCelularProdutor = produtor.CelularDdd,
                CelularProdutor = produtor.Celular,
                LatitudeProdutor = produtor.NumeroLatitude,
                LongitudeProdutor = produtor.NumeroLongitude,
                AltitudeProdutor = produtor.NumeroAltitude,
                CodigoLeituraGpsProdutor = produtor.CodigoCodigoLeituraGps,
                NumeroEnderecoProdutor = produtor.NumeroEndereco,
                ComplementoEnderecoProdutor = produtor.DescricaoComplemento,
                CepProdutor = produtor.CEP,
                LogradouroProdutor = produtor.Endereco,
                BairroProdutor = produtor.Bairro,
                CodigoMunicipioIbge = cidade.CodigoRais,
                PropriedadeCidasc = nota.Receituario.PropriedadeCidasc,
                CodigoCulturaSiga = nota.Receituario.CodigoCulturaSiga,
                DescricaoCultura = nota.Receituario.Cultura,
                CodigoLocalidadeCidasc = nota.Receituario.CodigoLocalidadeCidasc,
                CodigoTipoLogradouroCidasc = nota.Receituario.CodigoTipoLogradouroCidasc,
                CodigoAgrotoxicoCidasc = agrotoxico.CodigoAgrotoxicoCidasc,
                NumeroRegistroMapaIbama = agrotoxico.RegistroMinisterioAgricultura,
                CodigoUnidadeAgrotoxico = nota.Receituario.CodigoUnidadeMedidaConvertida,
                CodigoDiagnosticoSiga = nota.Receituario.CodigoDiagnosticoSiga,
                CodigoAreaTratarSiga = nota.Receituario.CodigoAreaTratarSiga,
                CodigoDosagem = nota.Receituario.CodigoDosagem,
                Quantidade = nota.Receituario.Quantidade,
                NumeroQuantidadeConsumida = nota.Receituario.NumeroQuantidadeConsumida,
                AreaTratar = nota.Receituario.AreaTratar,
                NumeroDosagemProduto = nota.Receituario.NumeroDosagemProduto,
                Carencia = nota.Receituario.Carencia,
                Diagnostico = nota.Receituario.Diagnostico,
                EpocaAplicar = nota.Receituario.EpocaAplicar,
                Equipamento = nota.Receituario.Equipamento,
                OrientacoesManejo = nota.Receituario.OrientacoesManejo,
                Observacoes = nota.Receituario.Observacoes
            };

        /// <summary>
        /// A cancellation only takes prescriptions of the entry already transmitted, within the days a
        /// cancellation is allowed, and not cancelled yet.
        /// </summary>
        private IQueryable<ObterReceituarioIntegracao> AplicarFiltrosIntegracaoCancelamento(ObterReceituariosIntegracaoFiltro filtro, IQueryable<ObterReceituarioIntegracao> consulta)
        {
            // The limit keeps the time of day, so the window is a rolling span of whole 24-hour
            // days back from the moment of the call, on the application's local clock rather than
            // the database's: with 7 allowed days, a transmission made exactly 7 days before now
            // still counts, and one a second older does not. The value is computed once and
            // captured by the query.
            var dataLimite = DateTime.Now.AddDays(-_diasPermitidosCancelamento);

            // A row passes when at least one transmission of the same entry and prescription
            // number is both inside the window and not Cancelado, so an older cancelled
            // transmission beside a recent active one does not block it. A row with no
            // transmission fails here and passes only the send filter, so the two filters never
            // return the same row for the same data.
            return consulta.Where(receituario => Contexto.ObterTabela<ReceituarioTransmitido>().Any(transmitido =>
                transmitido.CodigoLancamento == receituario.CodigoLancamento &&
                transmitido.CodigoReceituario == receituario.NumeroReceituario &&
                transmitido.DataTransmissao >= dataLimite &&
                transmitido.StatusTransmissao != EStatusReceituarioTransmissao.Cancelado));
        }

        /// <summary>
        /// A send only takes prescriptions of the entry that were never transmitted.
        /// </summary>
        private IQueryable<ObterReceituarioIntegracao> AplicarFiltrosIntegracaoEnvio(ObterReceituariosIntegracaoFiltro filtro, IQueryable<ObterReceituarioIntegracao> consulta) =>
            consulta.Where(receituario => !Contexto.ObterTabela<ReceituarioTransmitido>().Any(transmitido =>
                transmitido.CodigoLancamento == receituario.CodigoLancamento &&
                transmitido.CodigoReceituario == receituario.NumeroReceituario));
    }
}
