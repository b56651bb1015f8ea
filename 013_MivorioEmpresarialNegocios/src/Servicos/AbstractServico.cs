/*
 * Base for the business services. Each derived service records validation and lookup problems in a
 * shared error list. It ends every public operation by calling Response, which packs success, a
 * copy of the errors and optional data into a ServicoResposta. Success is true only when the list
 * is empty. Response then clears the list. Errors stay on the instance until Response runs, so a
 * method that returns without calling it leaves them for the next call.
 */
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public abstract class AbstractServico
    {

        protected readonly BancoContextoBase Contexto;
        protected readonly IMapper Mapper;

        protected List<ServicoErro> Erros { get; private set; }


        protected AbstractServico(BancoContexto contexto, IMapper mapper)
        {
            Contexto = contexto;
            Mapper = mapper;
            Erros = new List<ServicoErro>();
        }


        protected AbstractServico(IMapper mapper)
        {
            Mapper = mapper;
            Erros = new List<ServicoErro>();
        }

        /// <summary>
        /// Leaves Contexto and Mapper null, so only derived services that use neither can rely on
        /// this constructor.
        /// </summary>
        protected AbstractServico()
        {
            Erros = new List<ServicoErro>();
        }

        #region Métodos voltados para validação e geração de erros

        /// <summary>
        /// Returns false if any error is pending, including errors added before this call, not only
        /// the failures found for this DTO.
        /// </summary>
        protected bool IsDtoValido<TDto, TValidator>(TDto dto)
            where TValidator : AbstractValidator<TDto>, new()
        {
            var validator = new TValidator();

            ValidationResult validationResult = validator.Validate(dto);

            if (!validationResult.IsValid)
            {
                validationResult.Errors.ToList().ForEach(x => AdicionarErro(x));
            }

            return !AnyErros();
        }


        protected ServicoResposta Response()
        {
            // ConvertAll builds a new list, so the LimparErros call below does not empty the
            // errors already handed to the response.
            var result = ServicoResposta
                .Factory(
                    !AnyErros(),
                    Erros.ConvertAll(x => ServicoErro.Factory(x.NomePropriedade, x.MensagemErro, x.IdentificacaoErro)));

            LimparErros();

            return result;
        }


        protected ServicoResposta<T> Response<T>(T dados)
        {
            var result = ServicoResposta<T>
                .Factory(
                    !AnyErros(),
                    Erros.ConvertAll(x => ServicoErro.Factory(x.NomePropriedade, x.MensagemErro, x.IdentificacaoErro)),
                    dados);

            LimparErros();

            return result;
        }


        protected void AdicionarErro(ValidationFailure erro)
        {
            Erros.Add(ServicoErro.Factory(erro.PropertyName, erro.ErrorMessage, erro.ErrorCode));
        }


        protected void AdicionarErroCampo(string campoProvider, string mensagem)
        {
            Erros.Add(ServicoErro.Factory(mensagem, campoProvider));
        }


        protected void AdicionarErro(string nomePropriedade, string mensagem)
        {
            Erros.Add(ServicoErro.Factory(nomePropriedade, mensagem, string.Empty));
        }


        protected void AdicionarErro(string mensagem)
        {
            AdicionarErro(string.Empty, mensagem);
        }


        protected void LimparErros()
        {
            Erros.Clear();
        }


        protected bool AnyErros()
        {
            return Erros.Any();
        }


        #endregion
    }
}
