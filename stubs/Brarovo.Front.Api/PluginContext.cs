namespace Brarovo.Front.Api;
